/*
 * Runs the character creation screen. Three coroutines fetch the race, class and profession lists
 * side by side and fill each chooser with one item per entry, setting a finish flag when done. The
 * chosen raceObject, classObject and professionObject are public fields that nothing in this class
 * assigns; every frame, Update copies their names into the matching panel labels. ClickNext opens
 * the name and gender panel only once all three are chosen. ClickCreate validates the name and
 * description before CreateCharacter posts the new character, and on success the game returns to
 * character selection. The www field is non-null only while that post is in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CreateCharacterScript : MonoBehaviour {
	
	public GameObject panelRace;
	public GameObject panelRaceChooser;
	public GameObject panelRaceChooserContent;
	public GameObject panelRaceChooserItemPrefab;

	public GameObject panelClass;
	public GameObject panelClassChooser;
	public GameObject panelClassChooserContent;
	public GameObject panelClassChooserItemPrefab;
	
	public GameObject panelProfession;
	public GameObject panelProfessionChooser;
	public GameObject panelProfessionChooserContent;
	public GameObject panelProfessionChooserItemPrefab;
	
	public GameObject panelNameGender;
	public Toggle toggleMale;
	public Toggle toggleFemale;
	public InputField inputFieldName;
	public InputField inputFieldDescriptionCharacter;

	// Use this for initialization
	void Start () {
        VerifyTutorial();
		
		// The three loads are started without waiting on each other, so their items may arrive in
		// any order.
		InitializeRace();
		InitializeClass();
		InitializeProfession();
	}
	
    void VerifyTutorial()
    {
        // Same first-visit check as the other screens, keyed by this class's type name: an empty
        // PlayerPrefs value opens the create-character tutorial and stores a marker, so it opens
        // automatically only once.
        if( PlayerPrefs.GetString( typeof(CreateCharacterScript).ToString() , string.Empty ).Equals(string.Empty) )
        {
            AppManager.instance.OpenTutorial(  GameObjectUtil.TUTORIAL_SCREEN.CREATE_CHARACTER, canvas );
            
            PlayerPrefs.SetString( typeof(CreateCharacterScript).ToString() , "s" );
        }
    }
    
	// Update is called once per frame
	void Update () {
		// Each label keeps its designed text until its selection is set, because the Update
		// helpers return early on null.
		UpdateRace();
		UpdateClass();
		UpdateProfession();
		// A new instance of the polling coroutine starts every frame. Each one waits in 0.5 second
		// steps until all three load flags are set and then stops the loading animation, so once
		// loading has finished, each new instance stops it on its first check.
		StartCoroutine("TurnOffLoadingAnimation");
	}
	
	private void InitializeRace()
    {
       StartCoroutine("InitializeRaceCoroutine");    
    }
	
	private void UpdateRace()
	{
		if( raceObject == null )
		{
			return;
		}
		
		// GetComponentInChildren returns the first Text found on the panel or its children, so the
		// label must be the first Text in that hierarchy.
		panelRace.GetComponentInChildren<Text>().text = raceObject.Name;
	}
	
	private void InitializeClass()
    {
       StartCoroutine("InitializeClassCoroutine");    
    }
	
	private void UpdateClass()
	{
		if( classObject == null )
		{
			return;
		}
		
		panelClass.GetComponentInChildren<Text>().text = classObject.Name;
	}
	
	private void InitializeProfession()
    {
       StartCoroutine("InitializeProfessionCoroutine");    
    }
	
	private void UpdateProfession()
	{
		if( professionObject == null )
		{
			return;
		}
		
		panelProfession.GetComponentInChildren<Text>().text = professionObject.Name;
	}

	private IEnumerator InitializeRaceCoroutine()
    {
        WWW www = new RaceObjectWebservice().Get();
        yield return www;

        // A null result is handled as a connection failure: the message is shown and an empty list
        // takes its place. The loop is then skipped but isFinishLoadingRace is still set, which
        // lets the loading animation turn off.
        _raceObjects = (List<RaceObject>) JsonSerializer.Deserialize(typeof(List<RaceObject>), www.text);
        if( _raceObjects == null )
        {
            AppManager.instance.ShowMessage( canvas, MessagesUtil.FAIL_CONNECT_SERVER );
            _raceObjects = new List<RaceObject>();
        }
        
        GameObject panelRaceChooserItem = null;
        for( int i = 0 ; i < _raceObjects.Count ; i++ )
        {
            panelRaceChooserItem =  GameObject.Instantiate(panelRaceChooserItemPrefab);
            panelRaceChooserItem.GetComponent<PanelRaceChooserItemScript>().raceObject = _raceObjects[i];
            panelRaceChooserItem.GetComponent<RectTransform>().SetParent( panelRaceChooserContent.transform , false );
        }
        
        isFinishLoadingRace = true;
    }
    
	private IEnumerator InitializeClassCoroutine()
    {
        WWW www = new ClassObjectWebservice().Get();
        yield return www;

        // Same pattern as the race load: null becomes an empty list after the failure message, and
        // the finish flag is set either way.
        _classObjects = (List<ClassObject>) JsonSerializer.Deserialize(typeof(List<ClassObject>), www.text);
        if( _classObjects == null )
        {
            AppManager.instance.ShowMessage( canvas, MessagesUtil.FAIL_CONNECT_SERVER );
            _classObjects = new List<ClassObject>();
        }
        
        GameObject panelClassChooserItem = null;
        for( int i = 0 ; i < _classObjects.Count ; i++ )
        {
            panelClassChooserItem =  GameObject.Instantiate(panelClassChooserItemPrefab);
            panelClassChooserItem.GetComponent<PanelClassChooserItemScript>().classObject = _classObjects[i];
            panelClassChooserItem.GetComponent<RectTransform>().SetParent( panelClassChooserContent.transform , false );
        }
        
        isFinishLoadingClass = true;
    }
	
	private IEnumerator InitializeProfessionCoroutine()
    {
        WWW www = new ProfessionObjectWebservice().Get();
        yield return www;

        // Same handling for professions; each item prefab receives its ProfessionObject before it
        // is parented under the chooser content.
        _professionObjects = (List<ProfessionObject>) JsonSerializer.Deserialize(typeof(List<ProfessionObject>), www.text);
        if( _professionObjects == null )
        {
            AppManager.instance.ShowMessage( canvas, MessagesUtil.FAIL_CONNECT_SERVER );
            _professionObjects = new List<ProfessionObject>();
        }
        
        GameObject panelProfessionChooserItem = null;
        for( int i = 0 ; i < _professionObjects.Count ; i++ )
        {
            panelProfessionChooserItem =  GameObject.Instantiate(panelProfessionChooserItemPrefab);
            panelProfessionChooserItem.GetComponent<PanelProfessionChooserItemScript>().professionObject = _professionObjects[i];
            panelProfessionChooserItem.GetComponent<RectTransform>().SetParent( panelProfessionChooserContent.transform , false );
        }
        
        isFinishLoadingProfession = true;
    }
	
	private IEnumerator TurnOffLoadingAnimation()
    {
	    // Loops until all three flags are true. No flag is ever reset, so once all are set this
	    // passes on its first check.
	    while( !isFinishLoadingRace || !isFinishLoadingClass || !isFinishLoadingProfession )
	    {
	        yield return new WaitForSeconds(0.5f);
	    }
	    
		AppManager.instance.StopLoadingAnimation();
    }
	
	private List<RaceObject> _raceObjects;
	private List<ClassObject> _classObjects;
	private List<ProfessionObject> _professionObjects;
	
	public RaceObject raceObject;
	public ClassObject classObject;
	public ProfessionObject professionObject;    
	
	private bool isFinishLoadingRace = false;
	private bool isFinishLoadingClass = false;
	private bool isFinishLoadingProfession = false;
    
    private WWW www;

    public GameObject canvas;

    public void ClickPanelRace()
    {
		panelRaceChooser.SetActive(true);
    }
	
    public void ClickPanelClass()
    {
		panelClassChooser.SetActive(true);
    }
	
    public void ClickPanelProfession()
    {
		panelProfessionChooser.SetActive(true);
    }
	
    public void ClickNext()
    {
    	// All three selections must be non-null; otherwise the click does nothing and shows no
    	// message.
    	if( raceObject == null || classObject == null || professionObject == null )
    	{
    		return;
    	}
    	
		panelNameGender.SetActive(true);
    }
    
    public void ClickCancel()
    {
    	SceneUtil.LoadCharacterSelectionScene();
    }
    
    public void ClickCancel2()
    {
    	panelNameGender.SetActive(false);
    }
    
    public void ClickCreate()
    {
        // A click while the create request is in flight is ignored, so that request is not cut off.
        if( www == null && IsValidNameCharacter() )
        {
            StopCoroutine("CreateCharacter");
            StartCoroutine("CreateCharacter");   
        }
    }
    
    private bool IsValidNameCharacter()
    {
        // Checks run in order and stop at the first failure, each with its own message: an empty
        // name, then a name that contains a space or that StringUtil.IsValidNameCharacter rejects,
        // then a description that StringUtil.IsValidText rejects.
        if( string.IsNullOrEmpty(inputFieldName.text))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_NAME_CHARACTER_EMPTY);
            return false;
        }
        
        if( ( inputFieldName.text.Contains(" ") || ! StringUtil.IsValidNameCharacter(inputFieldName.text) ) )
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_NAME_CHARACTER_INVALID);
            return false;
        }
        
        if( ! StringUtil.IsValidText( inputFieldDescriptionCharacter.text ) )
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_DESCRIPTION_CHARACTER_INVALID);
            return false;
        }
        
        return true;
    }
    
    private GenderObject GetGenderSelected()
    {
        GenderObject newGender = null;
        // Only toggleMale is read: Id 1 when it is on, otherwise Id 2, so toggleFemale does not
        // affect the result.
        if( toggleMale.isOn )
        {
            newGender = new GenderObject();
            newGender.Id = 1;
        }
        else
        {
            newGender = new GenderObject();
            newGender.Id = 2;
        }
        
        return newGender;
    }
    
    private IEnumerator CreateCharacter()
    {        
        AppManager.instance.StartLoadingAnimation(canvas);

        CharacterObject newChar = new CharacterObject();
        newChar.RaceObject = raceObject;
        newChar.ClassObject = classObject;
        newChar.CharacterProfessionObject = new CharacterProfessionObject();
        newChar.CharacterProfessionObject.ProfessionObject = professionObject;
        newChar.Name = inputFieldName.text;
        newChar.GenderObject = GetGenderSelected();
        // Spaces in the description are replaced with StringUtil.WHITE_SPACE_REPLACE before
        // sending; a name with a space has already been rejected by validation.
        newChar.Description = inputFieldDescriptionCharacter.text.Replace( " ",StringUtil.WHITE_SPACE_REPLACE  );
        
        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();        
        postWebserviceObject.CharacterObject = newChar;
        postWebserviceObject.UserObject = new UserObject();
        postWebserviceObject.UserObject.Id = AppManager.instance.UserId;
        
        // www is set before the yield, so ClickCreate sees it as non-null and ignores clicks until
        // this coroutine clears it below.
        if( www == null )
        {
            www = new CharacterObjectWebservice().Create(postWebserviceObject);
            yield return www;
        }

        if( InternetUtil.ConectionServerError(www) )
        {
            AppManager.instance.ShowMessage( canvas, MessagesUtil.FAIL_CONNECT_SERVER );
        }
        else
        {
            RESULTWebserviceObject result = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
            
            // The server reply is parsed only when the connection succeeded. An error result shows
            // the server's message and keeps the player on the form.
            if( result.Error )
            {
                AppManager.instance.ShowMessage( canvas, result.Message );
            }
            else
            {
                SceneUtil.LoadCharacterSelectionScene();
            }
        }
        
        // Cleared on every outcome so the player can try again after a failure.
        www = null;
        
        AppManager.instance.StopLoadingAnimation();
    }
    
    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial( GameObjectUtil.TUTORIAL_SCREEN.CREATE_CHARACTER , canvas );
    }
}
