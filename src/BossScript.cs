/*
 * Shows the boss list. It requests bosses from a web service once per screen load and builds one
 * prefab panel per boss, paired with the character's matching boss record. The www field guards
 * the coroutine so a second start is skipped while a request is pending. The same response also
 * fills equipment and card item lists, which other scripts can read through the two getters. The
 * tutorial opens automatically on the first visit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossScript : MonoBehaviour
{
    public GameObject panelBossItemPrefab;
    public GameObject canvas;
    public GameObject contentBosses;

    /// <summary>
    /// Non-null only while a request is pending, and LoadBossesCoroutine checks it to avoid running
    /// twice. SetNullWWW clears it once the response has been read.
    /// </summary>
    private WWW www;
    private List<CharacterBossItemEquipmentObject> characterBossItemEquipmentObjects;
    private List<CharacterBossItemCardObject> characterBossItemCardObjects;

    void Start()
    {
        StartCoroutine("LoadBossesCoroutine");
        VerifyTutorial();
    }

    IEnumerator LoadBossesCoroutine()
    {
        if (this.www == null)
        {
            AppManager.instance.StartLoadingAnimation(this.canvas);
            this.www = new CharacterBossObjectWebservice().Get();
            yield return www;

            RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(this.www.text);
            // Both item lists are stored before the error check. They are overwritten even when
            // the response reports an error, possibly with null.
            this.characterBossItemEquipmentObjects = resultWebserviceObject.CharacterBossItemEquipmentObjects;
            this.characterBossItemCardObjects = resultWebserviceObject.CharacterBossItemCardObjects;
            SetNullWWW();

            if (resultWebserviceObject.Error)
            {
                AppManager.instance.StopLoadingAnimation();
                AppManager.instance.ShowMessage(this.canvas, resultWebserviceObject.Message);
            }
            else
            {
                LoadContentBosses(resultWebserviceObject.BossObjects, resultWebserviceObject.CharacterBossObjects);
                AppManager.instance.StopLoadingAnimation();
            }
        }
    }

    private void LoadContentBosses(List<BossObject> bossObjects, List<CharacterBossObject> characterBossObjects)
    {
        GameObject panelBossItem = null;
        for (int i = 0; i < bossObjects.Count; i++)
        {
            panelBossItem = Instantiate(this.panelBossItemPrefab);
            panelBossItem.GetComponent<PanelBossItemPrefabScript>().SetBossObject(bossObjects[i]);
            // Find returns null when the character has no record for this boss. For example, a
            // boss with Id 3 and no matching CharacterBossObject gets a null character record.
            panelBossItem.GetComponent<PanelBossItemPrefabScript>().SetCharacterBossObject(characterBossObjects.Find(c => c.BossObject.Id == bossObjects[i].Id));
            // With worldPositionStays false, the item keeps the prefab's local layout under the
            // content panel.
            panelBossItem.GetComponent<RectTransform>().SetParent(contentBosses.transform, false);
        }
    }

    private void SetNullWWW()
    {
        this.www = null;
    }

    public void ClickMenu()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }

    public List<CharacterBossItemEquipmentObject> GetCharacterBossItemEquipmentObjects()
    {
        return this.characterBossItemEquipmentObjects;
    }

    public List<CharacterBossItemCardObject> GetCharacterBossItemCardObjects()
    {
        return this.characterBossItemCardObjects;
    }

    private void VerifyTutorial()
    {
        if (PlayerPrefs.GetString(typeof(BossScript).ToString(), string.Empty).Equals(string.Empty))
        {
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.BOSS, canvas);
            PlayerPrefs.SetString(typeof(BossScript).ToString(), "s");
        }
    }

    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.BOSS, canvas);
    }
}
