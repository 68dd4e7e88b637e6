public class RoleModel {
	public int ID;
	public string name;
	public string skill;
	public string description;
	// The attributes at levels 1 to 5, each "coin text,score text".
	public string attr1;
	public string attr2;
	public string attr3;
	public string attr4;
	public string attr5;
}
