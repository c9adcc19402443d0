/// <summary>
/// A world's monster generation table, driven by MonsterGenerator. MonsterPoint is the budget left
/// for the current wave; each spawn spends some of it.
/// </summary>
public interface IMonsterGenInfo
{
	void init();
	void GenUpdate(int wave);
	void clear();
	float MonsterPoint {get;set;}
}
