/*
 * Shows a scrolling leaderboard, either weekly or total, using a fixed pool of twelve row objects
 * that are recycled as the view scrolls. setRankFromJson parses server JSON into one of two
 * RankUserList buffers, sorted by rank, with the local player's entry flagged isMe. setShowList
 * makes one buffer current, sizes the scroll area, binds the rows and calls setFocusMe to scroll
 * to and highlight the player. onScroll feeds onScrollUpdate, which moves a row that left one edge
 * to the other end and rebinds it. currentList is null until a list is shown, so parse before
 * showing.
 */
using UnityEngine;
using System;
using System.Globalization;

public class UIRankUserList : MonoBehaviour {
    public class RankUser {
        public int rank;
        public string name;
        public int score;
        public int seasonScore;
        public bool isMe;

        public RankUser(int rank, string name, int score, int seasonScore, bool isMe = false){
            this.rank = rank;
            this.name = name;
            this.score = score;
            this.seasonScore = seasonScore;
            this.isMe = isMe;
        }
    }

    /// <summary>
    /// One ranking snapshot. clear resets the three rank fields to 0 and empties the list; outside
    /// clear only pivotRank is assigned, to the player's own rank.
    /// </summary>
    public class RankUserList {
        public int pivotRank;
        public int highRank;
        public int lowRank;

        public System.Collections.Generic.List<RankUser> list = new System.Collections.Generic.List<RankUser>();

        public RankUserList(){
        }

        public void clear() {
            pivotRank = highRank = lowRank = 0;
            list.Clear();
        }
    }

    public GameObject userRankObject;
    public Transform top;
    public Transform bottom;
    public tk2dUIScrollableArea parent;
    public GameObject topDots;
    public GameObject bottomDots;

    RankUserList currentList = null;
    RankUserList weeklyList = new RankUserList();
    RankUserList totalList = new RankUserList();

    /// <summary>
    /// Pooled row views kept in top-to-bottom display order, because onScrollUpdate only moves
    /// nodes between the two ends; First is the top row and Last the bottom row.
    /// </summary>
    System.Collections.Generic.LinkedList<UIUserRank> userList = new System.Collections.Generic.LinkedList<UIUserRank>();
    /// <summary>
    /// The server time and next reset time keep their values between parses, so a response lacking
    /// curTime or nextReset reuses the previous (or default) value when leftResetTime is
    /// recomputed.
    /// </summary>
    DateTime serverTime;
    DateTime nextResetTime;
    TimeSpan leftResetTime;

    bool IsSeason;

	
    /// <summary>
    /// Makes twelve rows 2.2 units apart going down, so row i sits at y = -(i+1)*2.2: the first at
    /// -2.2, the twelfth at -26.4. They stay inactive until setShowList turns them on.
    /// </summary>
    void Awake(){
        for(int i=0; i<12; ++i){
            GameObject go = Instantiate(userRankObject) as GameObject;
            go.transform.parent = transform;
            go.transform.localPosition = new Vector3(0, -((i+1) * 2.2F), 0);
            userList.AddLast(go.GetComponent<UIUserRank>());
            go.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Holds the previous scroll value, which gives the direction of the next scroll; an unchanged
    /// value counts as direction -1.
    /// </summary>
    float lastScrollValue = 0;
    void onScroll(tk2dUIScrollableArea scroll){
        if(lastScrollValue < scroll.Value){
            onScrollUpdate(1);
        }else{
            onScrollUpdate(-1);
        }
        lastScrollValue = scroll.Value;

        // A user scroll cancels any focus tween from setFocusMe, since that tween also writes the
        // position and the scroll percent.
        if(LeanTween.isTweening(gameObject)){
            LeanTween.cancel(gameObject);
        }

        // The top dots appear above the first row only at the top of the scroll and when the first
        // listed rank is 2 or more, so higher ranks exist that are not listed.
        if(scroll.Value <= 0 && currentList.list[0].rank >= 2){
            topDots.gameObject.SetActive(true);
            var pos = userList.First.Value.transform.position;
            topDots.transform.position = new Vector3(pos.x, pos.y + 3.4F, pos.z);
        }else{
            topDots.gameObject.SetActive(false);
        }
        if(scroll.Value >= 1){
            bottomDots.gameObject.SetActive(true);
            var pos = userList.Last.Value.transform.position;
            bottomDots.transform.position = new Vector3(pos.x, pos.y - 0.2F, pos.z);
        }else{
            bottomDots.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Recycles at most one row per call. For dir 1 (scroll value rising) the top row, once above
    /// top, moves 2.2 below the bottom row, but only if data remains past the bottom row's Index;
    /// dir -1 does the same at the bottom edge. With rows bound to 0–11 and 20 entries, the row for
    /// 0 becomes entry 12.
    /// </summary>
    void onScrollUpdate(int dir){
        if(dir == 1){
            if(userList.Last.Value.Index < currentList.list.Count-1){
                if(userList.First.Value.transform.position.y > top.position.y){

                    var uirank = userList.First.Value;
                    userList.RemoveFirst();
                    uirank.transform.localPosition = new Vector3(0, userList.Last.Value.transform.localPosition.y - 2.2F, 0);
                    // Last is still the old bottom row here, and the Index check above keeps this
                    // value at or below Count-1.
                    int iDataIndex = userList.Last.Value.Index+1;
                    // IsSeason selects seasonScore, which the weekly view uses; the total view
                    // shows score.
                    if(IsSeason){
                        uirank.setRank(iDataIndex, currentList.list[iDataIndex].rank, currentList.list[iDataIndex].name, currentList.list[iDataIndex].seasonScore);
                    }else{
                        uirank.setRank(iDataIndex, currentList.list[iDataIndex].rank, currentList.list[iDataIndex].name, currentList.list[iDataIndex].score);
                    }
                    uirank.highlight(currentList.list[iDataIndex].isMe);
                    userList.AddLast(uirank);
                }
            }
        }else{
            if(userList.First.Value.Index > 0){
                if(userList.Last.Value.transform.position.y < bottom.position.y){

                    var uirank = userList.Last.Value;
                    userList.RemoveLast();
                    uirank.transform.localPosition = new Vector3(0, userList.First.Value.transform.localPosition.y + 2.2F, 0);
                    int iDataIndex = userList.First.Value.Index-1;
                    if(IsSeason){
                        uirank.setRank(iDataIndex, currentList.list[iDataIndex].rank, currentList.list[iDataIndex].name, currentList.list[iDataIndex].seasonScore);
                    }else{
                        uirank.setRank(iDataIndex, currentList.list[iDataIndex].rank, currentList.list[iDataIndex].name, currentList.list[iDataIndex].score);
                    }
                    uirank.highlight(currentList.list[iDataIndex].isMe);
                    userList.AddFirst(uirank);
                }
            }
        }
    }

    public void showWeeklyRank(){
        setShowList(weeklyList, true);
    }

    public void showTotalRank(){
        setShowList(totalList, false);
    }

    /// <summary>
    /// Turns the first isMe index into a scroll fraction index/(length-1), where the 2.2 factors
    /// cancel: index 5 of 11 entries gives 0.5. A single-entry list is skipped because it would
    /// divide by zero. The tween then drives the scroll from 0 to that fraction over 0.75 s through
    /// onFocusingMe.
    /// </summary>
    public void setFocusMe(){
        if(currentList != null){
            int myIndex = -1;
            int length = currentList.list.Count;
            for(int i=0; i<length; i++){
                if(currentList.list[i].isMe){
                    myIndex = i;
                    break;
                }
            }

            if(myIndex >= 0 && length > 1){
                float value = (myIndex * 2.2F) / ( (length-1) * 2.2F);
                transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
                parent.SetScrollPercentWithoutEvent(value);

                LeanTween.value(gameObject, onFocusingMe, 0, value, 0.75F).setEase(LeanTweenType.easeOutQuad);
            }

            // Highlights rows by their position in the pool. Right after setShowList, row i shows
            // entry i. A myIndex of -1 clears every row.
            int index = 0;
            foreach( var item in userList ){
                if(myIndex == index){
                    item.highlight();
                }else{
                    item.highlight(false);
                }

                ++index;
            }
        }
    }

    /// <summary>
    /// Called every frame by the focus tween. It also calls onScrollUpdate(1), so rows recycle as
    /// the tween scrolls down, at most one per frame.
    /// </summary>
    public void onFocusingMe(float value){
        transform.localPosition = new Vector3(0, value, transform.localPosition.z);
        parent.SetScrollPercentWithoutEvent(value);

        onScrollUpdate(1);
    }

    /// <summary>
    /// ContentLength is 2 per entry minus 2, so 10 entries give 18. Rows past the data get rank 0,
    /// an empty name and score 0, but are still activated. Rows return to their start positions so
    /// pool order matches data index before setFocusMe runs.
    /// </summary>
    void setShowList(RankUserList list, bool isSeason = false){
        IsSeason = isSeason;


        currentList = list;
        int length = currentList.list.Count;
        float allLength = length * 2 - 2;
        parent.ContentLength = allLength;

        int index = 0;
        foreach( var item in userList ){
            if(index < length){
                if(isSeason){
                    item.setRank(index, currentList.list[index].rank, currentList.list[index].name, currentList.list[index].seasonScore);
                }else{
                    item.setRank(index, currentList.list[index].rank, currentList.list[index].name, currentList.list[index].score);
                }
            }else{
                item.setRank(index, 0, string.Empty, 0);
            }
            item.transform.localPosition = new Vector3(0, -((index+1) * 2.2F), 0);
            ++index;
            item.gameObject.SetActive(true);
        }

        parent.Value = 0;
        setFocusMe();
    }

    public int setWeeklyRankFromJson(string jsonString){
        return setRankFromJson(weeklyList, jsonString);
    }

    public int setTotalRankFromJson(string jsonString){
        return setRankFromJson(totalList, jsonString);
    }

    /// <summary>
    /// Returns -3 when the text fails to parse, the server's nonzero status unchanged, -2 when
    /// there is no "me" object, and 0 otherwise. The list is cleared only after these checks pass,
    /// so a failed response leaves the previous data in place.
    /// </summary>
    int setRankFromJson(RankUserList list, string jsonString){
        JSON.JSONObject dt = JSON.JSONObject.Parse(jsonString);
        if(dt == null){
            return -3;
        }
        int status = (int)dt.GetNumber("status");
        if(status != 0){
            return status;
        }

        if( !dt.ContainsKey("me")){
            return -2;
        }
        var me = dt.GetObject("me");

        list.clear();
        var toprivals = dt.GetArray("toprivals");
        if(toprivals != null){
            for(int i=0; i < toprivals.Length; ++i){
                // Each rival is re-parsed from its string form to get a JSONObject with typed
                // getters.
                var o = JSON.JSONObject.Parse(toprivals[i].ToString());
                list.list.Add(new RankUser((int)o.GetNumber("rank"), o.GetString("nick"), (int)o.GetNumber("score"), (int)o.GetNumber("seasonScore"), false));
            }
        }
        // The player's own entry is flagged isMe, and its rank becomes pivotRank. The sort below
        // decides the final position, not the order of insertion.
        list.list.Add(new RankUser((int)me.GetNumber("rank"), me.GetString("nick"), (int)me.GetNumber("score"), (int)me.GetNumber("seasonScore"), true));
        list.pivotRank = (int)me.GetNumber("rank");



        var bottomrivals = dt.GetArray("bottomrivals");
        if(bottomrivals != null){
            for(int i=0; i<bottomrivals.Length; ++i){
                var o = JSON.JSONObject.Parse(bottomrivals[i].ToString());
                list.list.Add(new RankUser((int)o.GetNumber("rank"), o.GetString("nick"), (int)o.GetNumber("score"), (int)o.GetNumber("seasonScore"), false));
            }
        }

        // Sorts by ascending rank. List.Sort is not stable, so entries with equal rank may swap
        // places.
        list.list.Sort(compare);

        if(dt.ContainsKey("curTime")){
            serverTime = DateTime.ParseExact(dt.GetString("curTime"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
        if(dt.ContainsKey("nextReset")){
            nextResetTime = DateTime.ParseExact(dt.GetString("nextReset"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
        leftResetTime = nextResetTime.Subtract(serverTime);

        return status;
    }

    public int compare(RankUser x, RankUser y) {
        if (x.rank > y.rank){
            return 1;
        }else if (x.rank < y.rank){
            return -1;
        }else{
            return 0;
        }
    }

    public TimeSpan getLeftResetTime(){
        return leftResetTime;
    }

    /// <summary>
    /// The getter checks the weekly list first, then the total list, and returns an empty string if
    /// neither has an isMe entry. The setter renames the isMe entry in both lists but does not
    /// touch rows already on screen.
    /// </summary>
    public string MyNick {
        get {
            int length = weeklyList.list.Count;
            for(int i = 0; i < length; ++i){
                if(weeklyList.list[i].isMe){
                    return weeklyList.list[i].name;
                }
            }

            length = totalList.list.Count;
            for(int i = 0; i < length; ++i){
                if(totalList.list[i].isMe){
                    return totalList.list[i].name;
                }
            }
            return string.Empty;
        }
        set {
            int length = weeklyList.list.Count;
            for(int i = 0; i < length; ++i){
                if(weeklyList.list[i].isMe){
                    weeklyList.list[i].name = value;
                    break;
                }
            }

            length = totalList.list.Count;
            for(int i = 0; i < length; ++i){
                if(totalList.list[i].isMe){
                    totalList.list[i].name = value;
                    break;
                }
            }
        }
    }
}
