using UnityEngine;
using UnityEngine.UI;

public class AppManager : MonoBehaviour {

    /// <summary>
    /// Single shared instance; set in Awake, so it is null before the first AppManager wakes.
    /// </summary>
    public static AppManager instance;

    /// <summary>
    /// Only writable while no user is logged in.
    /// </summary>
    private int _serverIdSelected;

    private UserObject userObject;

    private CharacterObject characterObject;

    //Scriptable Objects para obter os itens em sprite de imagem
    public ItemMaterialObjectDatabase itemMaterialObjectDatabase;

    public EquipmentTypeObjectDatabase equipmentTypeObjectDatabase;

    public EquipmentRarityObjectDatabase equipmentRarityObjectDatabase;

    public ItemCardObjectDatabase itemCardObjectDatabase;

    public SkillObjectDatabase skillObjectDatabase;

    public BossObjectDatabase bossObjectDatabase;

    //PRÉVIA DE ERROS
    public GameObject panelMessagePrefab;

    public GameObject panelTutorialPrefab;

    public GameObject panelLoadingPrefab;

    private GameObject _panelLoadingInstance;


    private void Awake()
	{
		CreateInstance();
	}

	private void CreateInstance()
	{
        // The first manager becomes the singleton; a later copy, such as one in a reloaded scene,
        // destroys its own GameObject and returns before DontDestroyOnLoad.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        
        // Keeps the singleton alive across scene loads.
        DontDestroyOnLoad(instance);
    }

    /// <summary>
    /// Método responsável por armazenar em memória os dados do usuário que está realizando o login.
    /// </summary>
    /// <param name="userObject"></param>
    public void Login(UserObject userObject)
    {
        // A second login keeps the stored user; Logoff must run before another user can be stored.
        this.userObject = (this.userObject != null) ? this.userObject : userObject;
    }

    /// <summary>
    /// Método responsável por limpar os dados do personagem durante a troca de sessão.
    /// </summary>
    public void LogoffCharacter()
    {
        // Clears the character so ChooseCharacter can accept a new one; the user stays logged in.
        this.characterObject = null;
    }

    /// <summary>
    /// Método responsável por limpar os dados da memória durante a troca de sessão.
    /// </summary>
    public void Logoff()
    {
        this.userObject = null;
    }

    public int UserId
    {
        get
        {
            // Throws NullReferenceException when no user is logged in.
            return this.userObject.Id;
        }
    }

    public int UserCrystal
    {
        get
        {
            return this.userObject.Crystal;
        }
    }

    /// <summary>
    /// Método responsável por armazenar em memória os dados do personagem que foi escolhido na seleção de personagens.
    /// </summary>
    /// <param name="characterObject"></param>
    public void ChooseCharacter(CharacterObject characterObject)
    {
        // Like Login, the first chosen character wins until LogoffCharacter clears it.
        this.characterObject = (this.characterObject != null) ? this.characterObject : characterObject;
    }

    public CharacterObject CharacterObject
    {
        get
        {
            return this.characterObject;
        }
    }

    public int ServerIdSelected
    {
        get
        {
            return this._serverIdSelected;
        }
        set
        {
            // Server choice is frozen once a user is stored; the value set while logged in is
            // silently ignored.
            if (this.userObject == null)
            {
                this._serverIdSelected = value;
            }
        }
    }

    public void RefreshProfile(RESULTWebserviceObject resultWebserviceObject)
    {
        // Does nothing until a character is chosen; also needs a logged-in user and both objects
        // in the result.
        if (this.characterObject != null)
        {
            this.userObject.Crystal = resultWebserviceObject.UserObject.Crystal;
            this.characterObject.Level = resultWebserviceObject.CharacterObject.Level;
            this.characterObject.ExpMin = resultWebserviceObject.CharacterObject.ExpMin;
            this.characterObject.ExpMax = resultWebserviceObject.CharacterObject.ExpMax;
            this.characterObject.Gold = resultWebserviceObject.CharacterObject.Gold;
        }
    }

    /// <summary>
    /// Requires a logged-in user.
    /// </summary>
    public void RefreshCrystals(int crystals)
    {
        this.userObject.Crystal = crystals;
    }

    /// <summary>
    /// Requires a chosen character.
    /// </summary>
    public void RefreshGold(int gold)
    {
        this.characterObject.Gold = gold;
    }

    /// <summary>
    /// Método responsável por exibir a janela de mensagens
    /// </summary>
    /// <param name="panelParent">Painel pai, normalmente Canvas</param>
    /// <param name="msg">Mensagem a ser exibida</param>
    public void ShowMessage(GameObject panelParent, string msg)
    {
        // Only one message panel at a time; needs the prefab tagged ErrorMessage, otherwise panels
        // stack.
        if (GameObject.FindGameObjectWithTag("ErrorMessage") == null)
        {
            GameObject goToastMessagePanel = Instantiate(this.panelMessagePrefab);

            // Seta a mensagem de erro
            goToastMessagePanel.GetComponentInChildren<Text>().text = msg;

            // false keeps the prefab's local layout instead of its world position under the
            // canvas.
            goToastMessagePanel.GetComponent<RectTransform>().SetParent(panelParent.transform, false);
        }
    }

    public void StartLoadingAnimation(GameObject canvas)
    {
        // Repeated starts reuse the single loading panel.
        if (_panelLoadingInstance == null)
        {
            this._panelLoadingInstance = Instantiate(panelLoadingPrefab);

            this._panelLoadingInstance.GetComponent<RectTransform>().SetParent(canvas.transform, false);
        }
    }

    public void StopLoadingAnimation()
    {
        Destroy(_panelLoadingInstance);
        // Clearing the field lets the next start create a new panel; safe to call with no panel
        // shown.
        _panelLoadingInstance = null;
    }

    public void OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN tutorialScreen, GameObject canvas)
    {
        // No duplicate check, so each call opens another tutorial panel.
        GameObject goPanelTutorial = Instantiate(this.panelTutorialPrefab);
        goPanelTutorial.GetComponent<PanelTutorialPrefabScript>().tutorialScreen = tutorialScreen;

        goPanelTutorial.GetComponent<RectTransform>().SetParent(canvas.transform, false);
    }
}
