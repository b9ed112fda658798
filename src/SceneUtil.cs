/*
 * Switches between the game's screens with Unity's SceneManager, loading each scene by its name.
 * Two loaders first hand data to the next scene through static fields on its script, because a
 * single-mode LoadScene replaces the current scene's objects. The rest only load their scene. Each
 * name must match a scene added to the build settings, or loading it fails at runtime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneUtil {
    /// <summary>
    /// The battle and the screen it came from are stored before loading, so BattleScript can read
    /// them when the new scene starts.
    /// </summary>
    public static void LoadBattleScene(BattleObject battleObject, GameObjectUtil.FROM_SCREEN from_screen) {
        BattleScript.battleObject = battleObject;
        BattleScript.from_screen = from_screen;

		SceneManager.LoadScene ("BattleScene");
    }

    /// <summary>
    /// Sets whether the profile scene should refresh its character before loading it.
    /// </summary>
    public static void LoadCharacterProfileScene(bool refreshCharacter) {
        CharacterProfileScript.refreshProfile = refreshCharacter;

        SceneManager.LoadScene("CharacterProfileScene");
    }

    public static void LoadCharacterSelectionScene() {
		SceneManager.LoadScene("CharacterSelectionScene");
    }

    public static void LoadCreateCharacterScene() {
		SceneManager.LoadScene("CreateCharacterScene");
    }

    public static void LoadInventoryScene() {
		SceneManager.LoadScene("InventoryScene");
    }

    public static void LoadLoginScene() {
		SceneManager.LoadScene("LoginScene");
    }

    public static void LoadRegisterScene() {
		SceneManager.LoadScene("RegisterScene");
    }

	public static void LoadCrystalShopScene() {
		SceneManager.LoadScene("CrystalShopScene");
	}

    public static void LoadBossScene() {
		SceneManager.LoadScene("BossScene");
    }

    public static void LoadMerchantScene() {
		SceneManager.LoadScene("MerchantScene");
    }

    public static void LoadPvpScene() {
		SceneManager.LoadScene("PvpScene");
    }

    public static void LoadAuctionScene() {
		SceneManager.LoadScene("AuctionScene");
    }

    /// <summary>
    /// The scene is named "SkillScene", without the plural used in the method name.
    /// </summary>
    public static void LoadSkillsScene() {
		SceneManager.LoadScene("SkillScene");
    }
    
    public static void LoadExploreScene() {
		SceneManager.LoadScene("ExploreScene");
    }

    public static void LoadCraftScene() {
		SceneManager.LoadScene("CraftScene");
    }

	public static void LoadRefineScene() {
		SceneManager.LoadScene("RefineScene");
	}

    public static void LoadMineScene() {
		SceneManager.LoadScene("MineScene");
    }

    public static void LoadAchievementScene() {
		SceneManager.LoadScene("AchievementScene");
    }
    
	public static void LoadTavernaScene() {
		SceneManager.LoadScene("TavernaScene");
	}

	public static void LoadBlacksmithScene() {
		SceneManager.LoadScene("BlacksmithScene");
	}
	
	/// <summary>
	/// The Message, Quest and History loaders drop "Scene" from the method name, but the scene
	/// names keep it.
	/// </summary>
	public static void LoadMessage() {
		SceneManager.LoadScene("MessageScene");
	}

	public static void LoadQuest() {
		SceneManager.LoadScene("QuestScene");
	}

	public static void LoadHistory() {
		SceneManager.LoadScene("HistoryScene");
	}
}
