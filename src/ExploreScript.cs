/*
 * Runs the explore screen. Each press of the explore button asks the server for the rewards of one
 * exploration, lists them, and then refreshes the profession level and experience bar. Start opens
 * the explore tutorial on the first visit and loads the current level and experience. Both
 * coroutines wrap their requests in the shared loading animation, and ExploreCoroutine waits for
 * UpdateProfessionCoroutine to finish before stopping the animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExploreScript : MonoBehaviour {
	
	public Text textLevel;
    public Image imageExpActual;
    public Text textExp;
    
    public GameObject content;
	
	public GameObject panelExpItemPrefab;
	public GameObject panelGoldItemPrefab;
	public GameObject panelCardItemPrefab;
	public GameObject panelEquipmentItemPrefab;
	
	public GameObject canvas;
	
	// Use this for initialization
	void Start () {
	    VerifyTutorial();
	    
	    StartCoroutine("UpdateProfessionCoroutine");
	}
	
    void VerifyTutorial()
    {
        // An empty PlayerPrefs value under this class's type name means a first visit. The stored
        // marker keeps the tutorial from opening automatically again.
        if( PlayerPrefs.GetString( typeof(ExploreScript).ToString() , string.Empty ).Equals(string.Empty) )
        {
            AppManager.instance.OpenTutorial(  GameObjectUtil.TUTORIAL_SCREEN.EXPLORE, canvas );
            
            PlayerPrefs.SetString( typeof(ExploreScript).ToString() , "s" );
        }
    }
    
    public void ClickMenu()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }
    
    public void ClickButtonExplore()
    {
        StartCoroutine("ExploreCoroutine");
    }
    
    private IEnumerator ExploreCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        
        WWW www = new CharacterProfessionObjectWebservice().Explore();
        yield return www;

        POSTWebserviceObject postWebserviceObject = GameObjectUtil.GetPOSTWebserviceObjectDeserialize(www.text);
        
        // Null means the reply could not be read, so the connection message is shown; a server
        // error shows its own Message. In both cases the previous rewards stay listed, because the
        // panel is cleared only on success.
        if( postWebserviceObject == null )
        {
            AppManager.instance.ShowMessage( canvas , MessagesUtil.FAIL_CONNECT_SERVER );
        }
        else if( postWebserviceObject.Error )
        {
            AppManager.instance.ShowMessage( canvas , postWebserviceObject.Message );
        }
        else
        {
            GameObject panelItem = null;
            GameObjectUtil.CleanItemsPanel(content);
            
            // On success, experience and gold come first, one panel each with the number as text,
            // followed by equipment and then cards.
            panelItem = GameObject.Instantiate( panelExpItemPrefab );
            panelItem.GetComponentInChildren<Text>().text = postWebserviceObject.Exp + "";
            panelItem.GetComponent<RectTransform>().SetParent( content.transform , false );
                           
            panelItem = GameObject.Instantiate( panelGoldItemPrefab );
            panelItem.GetComponentInChildren<Text>().text = postWebserviceObject.Gold + "";
            panelItem.GetComponent<RectTransform>().SetParent( content.transform , false );
                  
            if( postWebserviceObject.CharacterItemEquipmentObjects != null )
            {
                for( int i = 0 ; i < postWebserviceObject.CharacterItemEquipmentObjects.Count ; i++ )
                {
                    panelItem = GameObject.Instantiate(panelEquipmentItemPrefab);
                    panelItem.GetComponent<PanelEquipmentItemPrefabScript>().characterItemEquipmentObject = postWebserviceObject.CharacterItemEquipmentObjects[i];
                    panelItem.GetComponent<RectTransform>().SetParent( content.transform , false );
                    
                    // The 0.1 second pause after each item makes the rewards appear one at a time.
                    // For example, 3 equipment items and 2 cards add about 0.5 seconds before the
                    // profession refresh.
                    yield return new WaitForSeconds(0.1f);
                }
            }
                           
            if( postWebserviceObject.CharacterItemCardObjects != null )
            {
                for( int i = 0 ; i < postWebserviceObject.CharacterItemCardObjects.Count ; i++ )
                {
                    panelItem = GameObject.Instantiate(panelCardItemPrefab);
                    panelItem.GetComponent<PanelInventoryCardItemPrefabScript>().characterItemCardObject = postWebserviceObject.CharacterItemCardObjects[i];
                    // Tags each card with the explore screen as the screen it was shown from.
                    panelItem.GetComponent<PanelInventoryCardItemPrefabScript>().fromScreen = GameObjectUtil.FROM_SCREEN.EXPLORER;
                    panelItem.GetComponent<RectTransform>().SetParent( content.transform , false );
                    
                    yield return new WaitForSeconds(0.1f);
                }
            }
            
            // Yielding on the started coroutine waits until level and experience are refreshed.
            // That coroutine starts and stops the loading animation itself, and the stop below
            // runs again afterwards.
            yield return StartCoroutine("UpdateProfessionCoroutine");
        }
        
        AppManager.instance.StopLoadingAnimation();
    }
    
    private IEnumerator UpdateProfessionCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        
        WWW www = new CharacterProfessionObjectWebservice().Get();
        yield return www;

        // On a connection error the animation is stopped before the message is shown, and nothing
        // on screen changes.
        if( InternetUtil.ConectionServerError(www) )
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage( canvas , MessagesUtil.FAIL_CONNECT_SERVER );
            yield break;
        }

        CharacterProfessionObject characterProfessionObject = JsonUtility.FromJson<CharacterProfessionObject>(www.text);
        
        GameObjectUtil.UpdateExperienceBar( characterProfessionObject.ExpMin+"" , characterProfessionObject.ExpMax+"" , imageExpActual , textExp);
        
        textLevel.text = characterProfessionObject.Level+"";
        
        AppManager.instance.StopLoadingAnimation();
    }
    
    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial( GameObjectUtil.TUTORIAL_SCREEN.EXPLORE , canvas );
    }
}
