/*
 * Shows a scrollable help panel whose title and body text depend on tutorialScreen, which must be
 * set before Start. Start picks at most one Load method per screen. Each Load method writes a
 * fixed title into textNameScene and a fixed multi-paragraph body into textInfoTutorial, and then
 * the scrollbar is reset so reading starts at the top. ACHIEVEMENT, CRYSTAL_SHOP and TAVERN have
 * no Load method, so those screens keep whatever text the prefab's labels already hold. ClickOk
 * destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel tutorial prefab script.
/// </summary>
public class PanelTutorialPrefabScript : MonoBehaviour {

    #region Atributos

    /// <summary>
    /// Title label, overwritten by each Load method.
    /// </summary>
    public Text textNameScene;
    /// <summary>
    /// Body label that receives each screen's full help text.
    /// </summary>
    public Text textInfoTutorial;
    public GameObject contentInfo;
    /// <summary>
    /// Reset in Start after the text is written.
    /// </summary>
    public Scrollbar scrollbarVertical;
    // Mensagem
    string msg = string.Empty;
    /// <summary>
    /// Chooses which help text Start writes; set it right after instantiating the panel, before its
    /// Start runs on a later frame.
    /// </summary>
    [HideInInspector]
    public GameObjectUtil.TUTORIAL_SCREEN tutorialScreen;

    #endregion

    #region Metodos

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start() {

        // A C# switch runs at most one case, so each panel writes at most one tutorial text.
        switch (tutorialScreen) {
            case GameObjectUtil.TUTORIAL_SCREEN.ACHIEVEMENT:
                // No text is written for this screen; the labels keep their prefab contents.
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.AUCTION:
                LoadAuction();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.BLACKSMITH:
                LoadBlacksmith();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.BOSS:
                LoadBoss();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.CRAFT:
                LoadCraft();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.CREATE_CHARACTER:
                LoadCreateCharacter();
                break;
            // Likewise left with the prefab's text.
            case GameObjectUtil.TUTORIAL_SCREEN.CRYSTAL_SHOP:
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.EXPLORE:
                LoadExplore();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.INVENTORY:
                LoadInventory();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.MERCHANT:
                LoadMerchant();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.MINE:
                LoadMine();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.PROFILE:
                LoadProfile();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.PVP:
                LoadPvp();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.QUEST:
                LoadQuest();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.REFINE:
                LoadRefine();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.REGISTER:
                LoadRegister();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.SELECTION_CHARACTER:
                LoadSelectionCharacter();
                break;
            case GameObjectUtil.TUTORIAL_SCREEN.SKILL:
                LoadSkill();
                break;
            // Also left with the prefab's text.
            case GameObjectUtil.TUTORIAL_SCREEN.TAVERN:
                break;
        }

        // Runs on every path, including the empty branches, so the view opens at the start of the
        // text under the default bottom-to-top scrollbar direction.
        scrollbarVertical.value = 1f;
    }

    /// <summary>
    /// Boss help: each boss can be attacked twice a day, once paid in gold and once in crystal, a
    /// lost fight can be retried without waiting, and the cost shown is 25 energy. These figures
    /// are string literals, so they change only by editing this text.
    /// </summary>
    private void LoadBoss() {
        textNameScene.text = "Tutorial Boss";
        // A double newline starts a new paragraph in the label; a single newline starts a new line
        // within one.
        textInfoTutorial.text = "Here you can attack the bosses of the history." +
            "\n\nEach boss represents one act of the history." +
            "\nAttacking the bosses you can drop exclusive equipments and cards, and gain a massive experience points." +
            "\nEach boss gear has a specific stat, so if you want to focus a specific stat, you can try to get the complete gear of a boss." +
            "\n\nYou can attack each boss twice per day, once for gold and once for crystal." +
            "\n\nIf you don't defeat the boss, you can try again without wait." +
            "\n\nCost: 25 energy";
    }

    /// <summary>
    /// Blacksmith help, covering the blacksmith and favorite tabs. It lists two energy costs, 10
    /// for refining and 7 for crafting, each plus the chosen blacksmith's price.
    /// </summary>
    private void LoadBlacksmith() {
        textNameScene.text = "Tutorial Blacksmith";
        textInfoTutorial.text = "Here you can refine or crafting items." 
            + "\n\nBlacksmith tab" 
            + "\nWill be displayed a blacksmith list, each one offering a price for each job." 
            + "\nIf you wish for another blacksmith list, just click \"Refresh\"." 
            + "\nClick \"Select\" on the desired blacksmith to select a service to be done." 
            + "\nIts possible to add a blacksmith to your favorite list clicking \"favorite\" if you wish to use his services again." 
            + "\nIf you own a blacksmith character in the same account, it will not be available for you to use it."
            + "\n\nTo refine: 10 energy + blacksmith's price" 
            + "\nTo craft: 7 energy + blacksmith's price" 
            + "\n\nFavorite tab" 
            + "\nWill be displayed your favorite blacksmith list." 
            + "\nIt's possible to remove any blacksmith at anytime." 
            + "\nIt's also possible to add a blacksmith through his name by clicking on \"Add\".";
    }

    /// <summary>
    /// Character selection help; the limit of four characters is only stated here, and nothing in
    /// this class enforces it.
    /// </summary>
    private void LoadSelectionCharacter() {
        textNameScene.text = "Selection character Tutorial";
        textInfoTutorial.text = "Here will be your created characters. Being a maximum of 4, its possible to delete any character at any time.";
    }

    /// <summary>
    /// Profile help, explaining the energy bar, the experience bar, the menu tab and the stats tab.
    /// Each piece begins or ends with a newline, which yields the blank lines between paragraphs.
    /// </summary>
    private void LoadProfile() {
        textNameScene.text = "Profile Tutorial";
        textInfoTutorial.text = "Here you have access to great information about your character.\n" +
            "\nThe orange bar show your energy, that can be used on quests, pvp, job activities. You can recover energy at the tavern.\n" +
            "\nThe green bar show your current experience and what is left to level up.\n" +
            "\nIn the menu tab you can go to places in the game such as to do quest, see your inventory, auction, merchant, and others.\n" +
            "\nIn the Stats tab you will see the attributes of your character.";
    }

    /// <summary>
    /// Skill help: one skill point every four levels, a 10% use chance for active skills, and up to
    /// three used slots. These numbers are display text only.
    /// </summary>
    private void LoadSkill() {
        textNameScene.text = "Skill Tutorial";
        textInfoTutorial.text = "Here you will access all skills of your character.\n" +
            "\nYou will get 1 skill point every 4 levels.\n" +
            "\nActive tab: here are the active skills, active skill are those with have 10% of chance to be used in battle. Are separated according to attributes strength, agility and intelligence. But that doesn't stop a mage from having a strength skill.\n" +
            "\nPassive tab: here are the passive skills, which increase one attributes of the character.\n" +
            "\nUsed tab: here you will choose up to 3 active skills to be used in battle.\n" +
            "To set a skill on 'use slot', you must select a skill and then the desired slot.\n" +
            "To set a slot empty just click on the desired slot.";
    }

    /// <summary>
    /// Register help describing the username, password, email and nickname rules. The password
    /// limits it lists, 7 to 12 letters or digits, are text for the player; this class does no
    /// validation.
    /// </summary>
    private void LoadRegister() {
        textNameScene.text = "Register Tutorial";
        textInfoTutorial.text = "Username: used on login to log your account, need to have at maximum 20 characters, and no special characters.\n" +
            "\nPassword:\n" +
            "It can contain only:\n" +
            " capital letters;\n" +
            " small letters;\n" +
            " numbers;\n" +
            " minimun size of 7 characters;\n" +
            " maximum size of 12 characters;\n" +
            " no special characters.\n" +
            " Ex1.: A1bcdef\n" +
            " Ex2.: A123456\n" +
            " Ex3.: tesT12345\n" +
            "\nEmail: we will not ask for confirmation of email, but We recommend in order to send news. Future prizes and in case you forgot your password.\n" +
            "\nNickname: the nickname it's the general name of your account, which appear some places inside the game, so the player knows which character this is, need to have at maximum 20 characters.\n" +
            "\nAttention: User name and Nickname can't be equal.";
    }

    /// <summary>
    /// Refine help. It notes that a character with no refine or craft price set does not appear in
    /// other players' searches, and it gives a cost of 10 energy.
    /// </summary>
    private void LoadRefine() {
        textNameScene.text = "Refine Tutorial";
        textInfoTutorial.text = "Here you can refine your equipments.\n" +
            "\nOne successfully refine will assigns improvements to the item.\n" +
            "\nOther player will use your job to refine and craft. You will be paid for these jobs, but for that it's required that you inform the price of your work clicking on 'set price'. If no price for craft or refine is informed, your character will not appear on the search of others players.\n" +
            "\nOn refining one equipment, all the attributes he has, will be increased according with your job level.\n" +
            "\nCost: 10 energy";
    }

    /// <summary>
    /// Quest help, with a cost of 3 energy and the note that finishing a quest generates two new
    /// ones.
    /// </summary>
    private void LoadQuest() {
        textNameScene.text = "Quest Tutorial";
        textInfoTutorial.text = "Here you will do quests.\n" +
            "\nEach quest you do, two new are generated.\n" +
            "\nEach quest you will fight a monster, where will be displayed a battlelog. Its possible to watch or jump the battle going straight to results.\n" +
            "\nAfter successfully completing a quest you will be earned experience, gold equipments, cards and possible materials.\n" +
            "\nCost: 3 energy";
    }

    /// <summary>
    /// PvP help for the duel, search and ranking tabs. The counts it cites are 3 random enemies per
    /// duel click and 50 characters on either side in the ranking, at a cost of 5 energy.
    /// </summary>
    private void LoadPvp() {
        textNameScene.text = "Pvp Tutorial";
        textInfoTutorial.text = "Here is where you will battle another players, seeking to be the most respected of the game.\n" +
            "\nDuel tab: each click will bring 3 new random enemies for you to battle.\n" +
            "\nSearch tab: here you will search for a specific character name.\n" +
            "\nRanking tab: here will list 50 characters above and below you in the rank.\n" +
            "\nCost: 5 energy";
    }

    /// <summary>
    /// Mine help, explaining that job level raises the chance of finding rarer materials; the cost
    /// is 4 energy.
    /// </summary>
    private void LoadMine() {
        textNameScene.text = "Mine Tutorial";
        textInfoTutorial.text = "Here you can mine.\n" +
            "\nOn mining you will gather materials, which are used to craft new equipments.\n" +
            "\nEach material have its own craft power, being one rarer than another to find.\n" +
            "\nThe job level will increase the chance of finding rarer materials.\n" +
            "\nCost: 4 energy";
    }

    /// <summary>
    /// Merchant help for the buy and sell tabs; no energy cost is mentioned.
    /// </summary>
    private void LoadMerchant() {
        textNameScene.text = "Merchant Tutorial";
        textInfoTutorial.text = "Here you will buy and sell equipments with the merchant of the game.\n" +
            "\nBuy tab: here are the itens you can buy. The stock is renewed daily, but you can ask for a new stock using crystals.\n" +
            "\nSell tab: here show the equipments unequiped of your inventory, which you can sell for a set price to the merchant.";
    }

    /// <summary>
    /// Inventory help, the shortest body, listing the item groups the inventory holds.
    /// </summary>
    private void LoadInventory() {
        textNameScene.text = "Inventory Tutorial";
        textInfoTutorial.text = "Here you will see the itens your character have.\n" +
            "\nGold, crystal, equipments equiped, equipments unequiped, materials and cards.";
    }

    /// <summary>
    /// Explore help: there are no battles and therefore no experience, in exchange for more gold
    /// and better drop chances; the cost is 7 energy.
    /// </summary>
    private void LoadExplore() {
        textNameScene.text = "Explore Tutorial";
        textInfoTutorial.text = "Here you will explore the world.\n" +
            "\nIn explore the world, you will enter no battles, for this reason you will not earn experience.\n" +
            "\nHowever, you will get higher amount of gold, chance of finding rarer equipments than normal quest and higher chance of fiding cards.\n" +
            "\nThe higher the job level, higher the chance of obtain these itens.\n" +
            "\nCost: 7 energy";
    }

    /// <summary>
    /// Character creation help, covering race, class, profession and the three professions: miner,
    /// blacksmith and adventurer. The indented lines use leading spaces inside the strings.
    /// </summary>
    private void LoadCreateCharacter() {
        textNameScene.text = "Create character Tutorial";
        textInfoTutorial.text = "Here you will create your character, one character have one race, class and profession.\n" +
            "\nRace: The race that you choose will define the base attributes of your character.\n" +
            "\nClass: The class you choose will define the attributes gained per level and the base attributes of your character.\n" +
            "Ex.: the damage in battle is defined by your base attributes.\n" +
            "\nProfession: The profession will make so that you can do exclusive activities inside the game, select your preference and help the marketplace prosper.\n" +
            "\nProfessions:\n" +
            "    Miner: The miner is capable of collect materials, which are used to create equipments.\n" +
            "\n    Blacksmith: The blacksmith is capable of refine equipments and craft them, to craft is required materials.\n" +
            "\n    Adventurer: The adventurer is capable of explore the world without battles where he will obtain better amount of gold, drop better equipments than normal quest and also has chance to find cards.\n" +
            "\nAfter selecting race, class and profession, select the gender of your character, assign a name to him and be creative in your description, because it can later be used in the history of the game.";
    }

    /// <summary>
    /// Craft help, including the craft power cap of 10000 and a cost of 7 energy, the same crafting
    /// cost the blacksmith text gives.
    /// </summary>
    private void LoadCraft() {
        textNameScene.text = "Craft Tutorial";
        textInfoTutorial.text = "Here you will use your materials to craft new equipments.\n" +
            "\nEach material has his own strength. They combined, will increase the craft power according to the quantity informed in each one.\n" +
            "\nThe strength of the equipment is create based on craft power and job level.\n" +
            "\nThe maximum value of craft power is 10000.\n" +
            "\nOther player will use your job to refine and craft. You will be paid for these jobs, but for that will be required that you inform the price of your work by clicking on 'Set price'.\n" +
            "\nIf no price for craft or refine is informed, your character will not appear on the search of others players.\n" +
            "\nOn the front of the created equipment will be assigned the name of the character that created it.\nEx.: Jack's Iron Sword.\n" +
            "\nCost: 7 energy";
    }

    /// <summary>
    /// Auction help. It states that items must be unequipped to be sold and that cards are always
    /// listed one at a time.
    /// </summary>
    private void LoadAuction() {
        textNameScene.text = "Auction Tutorial";
        textInfoTutorial.text = "Here you will find all equipments, cards and materials sold by players and place your itens to sell, for gold or crystal.\n" +
            "\nThe equipments and cards to be sold need to be UNEQUIPED.\n" +
            "\nIn 'my sales' display all itens you have to sale and there, is possible to cancel itens on sale.\n" +
            "\nThe itens sold by the player character will not be displayed to him in the auction.\n" +
            "\nAfter informing the card item to sell, will always be made with quantity of 1, even if the player have more than one card of the same type, will always be one at the time.";
    }

    /// <summary>
    /// Clicks the ok.
    /// </summary>
    public void ClickOk() {
        // Closes the tutorial by destroying the whole panel object.
        Destroy(gameObject);
    }

    #endregion
}
