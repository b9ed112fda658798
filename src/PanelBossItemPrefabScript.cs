/*
 * A list entry for one boss that shows the boss's name and face sprite and, when clicked, opens a
 * boss info panel under the scene object named PanelMain, passing on both the boss and the
 * character-boss record. SetBossObject must run before Start, which reads the boss right away.
 * PanelMain is looked up in Start, so Click works only after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBossItemPrefabScript : MonoBehaviour 
{
    public GameObject panelInfoBossPrefab;
    public Text textNameBoss;
    public Image imageFaceBoss;

    private CharacterBossObject characterBossObject;
    private BossObject bossObject;
    private GameObject _panelMain;

    void Start () 
    {
        _panelMain = GameObject.Find("PanelMain");
        textNameBoss.text = bossObject.Name;
        imageFaceBoss.sprite = AppManager.instance.bossObjectDatabase.Get(bossObject.Id).ImageFaceBoss;
    }

    public void SetCharacterBossObject(CharacterBossObject characterBossObject)
    {
        this.characterBossObject = characterBossObject;
    }

    public void SetBossObject(BossObject bossObject)
    {
        this.bossObject = bossObject;
    }

    public void Click()
    {
        GameObject panelInfoBossObject = Instantiate(panelInfoBossPrefab);
        panelInfoBossObject.GetComponent<PanelInfoBossPrefabScript>().SetBossObject(bossObject);
        panelInfoBossObject.GetComponent<PanelInfoBossPrefabScript>().SetCharacterBossObject(characterBossObject);

        panelInfoBossObject.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
    }
}
