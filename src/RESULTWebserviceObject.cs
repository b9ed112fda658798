/*
 * Carries one web service reply: an error flag with a message, plus optional slots for a user, a
 * character, many typed lists and three counters. Each value sits in a private field marked
 * [SerializeField], so Unity's serializer reads and writes it by field name, while other code goes
 * through the matching public property. No field has an initializer, so an instance built with new
 * starts with false, null and zero everywhere until a caller or a serializer fills it. The class
 * makes no checks and has no logic beyond the accessors.
 */
using System.Collections.Generic;
using UnityEngine;

public class RESULTWebserviceObject {
	/// <summary>
	/// Field names are the serialized keys, so renaming this or any other field stops it matching
	/// data written under the old name.
	/// </summary>
	[SerializeField]
	private bool error;

	[SerializeField]
	private string message;

	/// <summary>
	/// Single objects and lists sit side by side as independent slots; a reply can fill any mix of
	/// them, and any slot left unset stays null.
	/// </summary>
	[SerializeField]
	private UserObject userObject;

	/// <summary>
	/// Holds one character, apart from the characterObjects list further down; the two are set
	/// independently.
	/// </summary>
	[SerializeField]
	private CharacterObject characterObject;

	/// <summary>
	/// Setters store the list reference they are given, without copying, so later changes to that
	/// list show through the getter.
	/// </summary>
	[SerializeField]
	private List<SkillObject> skillObjects;

	[SerializeField]
	private List<CharacterSkillObject> characterSkillObjects;

	[SerializeField]
	private List<CharacterItemEquipmentMerchantObject> characterItemEquipmentMerchantObjects;

	[SerializeField]
	private List<CharacterItemEquipmentAuctionObject> characterItemEquipmentAuctionObjects;

	[SerializeField]
	private List<CharacterItemCardAuctionObject> characterItemCardAuctionObjects;

	[SerializeField]
	private List<CharacterItemMaterialAuctionObject> characterItemMaterialAuctionObjects;

	[SerializeField]
	private List<CharacterItemEquipmentObject> characterItemEquipmentObjects;

	[SerializeField]
	private List<CharacterItemCardObject> characterItemCardObjects;

	[SerializeField]
	private List<CharacterItemMaterialObject> characterItemMaterialObjects;

	[SerializeField]
	private List<CharacterObject> characterObjects;

	/// <summary>
	/// Achievement lists and the enemy, quest, boss and act lists travel as separate fields;
	/// nothing here links an entry in one to an entry in another.
	/// </summary>
	[SerializeField]
	private List<CharacterAchievementEnemyObject> characterAchievementEnemyObjects;

	[SerializeField]
	private List<EnemyObject> enemyObjects;

	[SerializeField]
	private List<QuestObject> questObjects;

	[SerializeField]
	private List<CharacterAchievementQuestObject> characterAchievementQuestObjects;

	[SerializeField]
	private CharacterProfessionObject characterProfessionObject;

	/// <summary>
	/// A single profession entry and this list of the same type live in separate fields, so filling
	/// one leaves the other untouched.
	/// </summary>
	[SerializeField]
	private List<CharacterProfessionObject> characterProfessionObjects;

    /// <summary>
    /// Same element type as characterProfessionObjects but a separate list, so the two can differ
    /// in content and size.
    /// </summary>
    [SerializeField]
    private List<CharacterProfessionObject> characterProfessionObjectsFavoriteBlacksmith;

	[SerializeField]
	private List<CharacterMessageObject> characterMessageObjects;

	[SerializeField]
	private List<CharacterBossObject> characterBossObjects;

	[SerializeField]
	private List<BossObject> bossObjects;

	[SerializeField]
	private List<ActObject> actObjects;

	[SerializeField]
	private List<CharacterActObject> characterActObjects;

	[SerializeField]
	private List<CharacterBossItemEquipmentObject> characterBossItemEquipmentObjects;

	[SerializeField]
	private List<CharacterBossItemCardObject> characterBossItemCardObjects;

	/// <summary>
	/// The three counters are plain ints with no range check; they start at zero, so a zero here
	/// cannot be told apart from a value never set.
	/// </summary>
	[SerializeField]
	private int skillPoint;
	
	[SerializeField]
	private int crystal;

	[SerializeField]
	private int gold;

	/// <summary>
	/// Each property only passes through to its field, with no validation, copying or change
	/// notice.
	/// </summary>
	public bool Error { get { return error; } set { error = value; } }
	public string Message { get { return message; } set { message = value; } }
	public UserObject UserObject { get { return userObject; } set { userObject = value; } }
	/// <summary>
	/// The this. prefix changes nothing; it reaches the same field the other accessors do.
	/// </summary>
	public CharacterObject CharacterObject { get { return this.characterObject; } set { this.characterObject = value; } }
	public List<SkillObject> SkillObjects { get { return skillObjects; } set { skillObjects = value; } }
	public List<CharacterSkillObject> CharacterSkillObjects { get { return characterSkillObjects; } set { characterSkillObjects = value; } }
	public List<CharacterItemEquipmentMerchantObject> CharacterItemEquipmentMerchantObjects { get { return characterItemEquipmentMerchantObjects; } set { characterItemEquipmentMerchantObjects = value; } }
	public List<CharacterItemEquipmentAuctionObject> CharacterItemEquipmentAuctionObjects { get { return characterItemEquipmentAuctionObjects; } set { characterItemEquipmentAuctionObjects = value; } }
	public List<CharacterItemCardAuctionObject> CharacterItemCardAuctionObjects { get { return characterItemCardAuctionObjects; } set { characterItemCardAuctionObjects = value; } }
	public List<CharacterItemMaterialAuctionObject> CharacterItemMaterialAuctionObjects { get { return characterItemMaterialAuctionObjects; } set { characterItemMaterialAuctionObjects = value; } }
	public List<CharacterItemEquipmentObject> CharacterItemEquipmentObjects { get { return characterItemEquipmentObjects; } set { characterItemEquipmentObjects = value; } }
	public List<CharacterItemCardObject> CharacterItemCardObjects { get { return characterItemCardObjects; } set { characterItemCardObjects = value; } }
	public List<CharacterItemMaterialObject> CharacterItemMaterialObjects { get { return characterItemMaterialObjects; } set { characterItemMaterialObjects = value; } }
	public List<CharacterObject> CharacterObjects { get { return characterObjects; } set { characterObjects = value; } }
	public List<CharacterAchievementEnemyObject> CharacterAchievementEnemyObjects { get { return characterAchievementEnemyObjects; } set { characterAchievementEnemyObjects = value; } }
	public List<EnemyObject> EnemyObjects { get { return enemyObjects; } set { enemyObjects = value; } }
	public List<QuestObject> QuestObjects { get { return questObjects; } set { questObjects = value; } }
	public List<CharacterAchievementQuestObject> CharacterAchievementQuestObjects { get { return characterAchievementQuestObjects; } set { characterAchievementQuestObjects = value; } }
	public CharacterProfessionObject CharacterProfessionObject { get { return characterProfessionObject; } set { characterProfessionObject = value; } }
	public List<CharacterProfessionObject> CharacterProfessionObjects { get { return characterProfessionObjects; } set { characterProfessionObjects = value; } }
    public List<CharacterProfessionObject> CharacterProfessionObjectsFavoriteBlacksmith { get { return characterProfessionObjectsFavoriteBlacksmith; } set { characterProfessionObjectsFavoriteBlacksmith = value; } }
	public List<CharacterMessageObject> CharacterMessageObjects { get { return characterMessageObjects; } set { characterMessageObjects = value; } }
	public List<CharacterBossObject> CharacterBossObjects { get { return characterBossObjects; } set { characterBossObjects = value; } }
	public List<BossObject> BossObjects { get { return bossObjects; } set { bossObjects = value; } }
	public List<ActObject> ActObjects { get { return actObjects; } set { actObjects = value; } }
	public List<CharacterActObject> CharacterActObjects { get { return characterActObjects; } set { characterActObjects = value; } }
	/// <summary>
	/// Property order differs from field order, which has no effect, since each property names its
	/// own field directly.
	/// </summary>
	public int SkillPoint { get { return skillPoint; } set { skillPoint = value; } }
	public int Crystal { get { return crystal; } set { crystal = value; } }
	public int Gold { get { return gold; } set { gold = value; } }
	public List<CharacterBossItemEquipmentObject> CharacterBossItemEquipmentObjects { get { return characterBossItemEquipmentObjects; } set { characterBossItemEquipmentObjects = value; } }
	public List<CharacterBossItemCardObject> CharacterBossItemCardObjects { get { return characterBossItemCardObjects; } set { characterBossItemCardObjects = value; } }
}
