/*
 * Edits the player's nickname, sending a changed name to the leaderboard on close and handing the
 * final name to the callback.
 */
using UnityEngine;

public class UINicknameDialog : Dialog
{
	public tk2dTextMesh		nick;
	public tk2dTextMesh		defaultNick;

	public System.Action<string>	callback;

	public string				DefaultNick { get; set; }

	void Awake()
	{
		DefaultNick	= string.Empty;
	}

	// Use this for initialization
	void Start()
	{
		// Read here rather than in Awake, so a DefaultNick set after Awake appears in both texts.
		nick.text		= DefaultNick;
		defaultNick.text= DefaultNick;
	}

	void onClose()
	{
		if(!nick.text.Equals(DefaultNick)) {
			// 닉네임 설정
			Leaderboard.setNick(Leaderboard.APP, Leaderboard.ID, nick.text, null);
			DefaultNick	= nick.text;
		}

		if(callback != null) {
			callback(DefaultNick);
		}

		gameObject.SetActive(false);
	}
}
