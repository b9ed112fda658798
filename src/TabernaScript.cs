/*
 * Runs the tavern screen: it shows gold, crystals and a beer price based on character level, then
 * loads tavern data from the server. Beer is bought directly, while wine and a skill reset go
 * through a confirm panel that stores the pending action. The shared www field serves as the busy
 * guard for the load and purchase requests. A successful response updates the gold and crystal
 * text and stores RemainingNewVungleTime in time. The loading animation for the first load is
 * stopped by WaitLoadData, which polls the flags that LoadDataCoroutine sets.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TabernaScript : MonoBehaviour
{
    public GameObject canvas;

    public Text textQuantityGold;
    public Text textQuantityCrystal;
    public Text textPriceGold;

    public GameObject panelConfirmAction;
    public Text textConfirmation;

    /// <summary>
    /// Remaining time from the server, set on the first load and again after each successful
    /// purchase or reset.
    /// </summary>
    long time;
    /// <summary>
    /// LoadDataCoroutine sets isLoadData on success and isError on failure; WaitLoadData reads and
    /// clears them.
    /// </summary>
    bool isLoadData, isError;
    /// <summary>
    /// Which confirmed action ClickYesConfirmAction should run; ClickDrinkWine and
    /// ClickResetSkillPoints set it before opening the panel.
    /// </summary>
    enum ACTION { UNDEFINED, BUY_WINE, RESET_SKILLS };
    ACTION action;
    /// <summary>
    /// Non-null while a request is in flight; ClickDrinkBeer, ClickYesConfirmAction and
    /// LoadDataCoroutine use it to refuse starting a second request.
    /// </summary>
    WWW www;

    void Start ()
    {
        // Beer price is level × 120, so level 5 shows "600 ".
        textPriceGold.text = (AppManager.instance.CharacterObject.Level * 120) + " ";
        LoadData();
    }

    void LoadData()
    {
        // Both coroutines are restarted by name, so calling LoadData again replaces any earlier
        // run instead of adding a second.
        StopCoroutine("LoadDataCoroutine");
        StartCoroutine("LoadDataCoroutine");

        StopCoroutine("WaitLoadData");
        StartCoroutine("WaitLoadData");
    }

    IEnumerator LoadDataCoroutine()
    {
        // If a request is already running, this run ends at once, isLoadData stays false, and
        // WaitLoadData keeps polling.
        if (www == null)
        {
            AppManager.instance.StartLoadingAnimation(canvas);
            www = new CharacterObjectWebservice().GetTavernInformation();
            yield return www;

            RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
            // www is cleared before the result is checked, so a new request can start even after a
            // failure.
            www = null;
            if (resultWebserviceObject == null || resultWebserviceObject.Error)
            {
                AppManager.instance.StopLoadingAnimation();
                isError = true;
                AppManager.instance.ShowMessage(canvas, resultWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : resultWebserviceObject.Message);
            }
            else
            {
                time = resultWebserviceObject.CharacterObject.RemainingNewVungleTime;
                textQuantityGold.text = resultWebserviceObject.CharacterObject.Gold.ToString();
                textQuantityCrystal.text = resultWebserviceObject.Crystal.ToString();
                isLoadData = true;
            }
        }
    }

    IEnumerator WaitLoadData()
    {
        // Polls every half second. On success it leaves the loop, clears the flag and stops the
        // animation. On error it asks Unity to stop this routine by name and clears isError; the
        // failure branch of LoadDataCoroutine has already stopped the animation.
        while (!isLoadData)
        {
            yield return new WaitForSeconds(0.5f);

            if(isError)
            {
                StopCoroutine("WaitLoadData");
                isError = false;
            }
        }
        isLoadData = false;
        AppManager.instance.StopLoadingAnimation();
    }

    public void ClickMenu()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }

    public void ClickDrinkBeer()
    {
        // Taps are dropped while any request runs. StopCoroutine with a new enumerator matches no
        // running routine, so it cancels nothing.
        if (www == null)
        {
            StopCoroutine(BuyBeerCoroutine());
            StartCoroutine(BuyBeerCoroutine());
        }
    }

    IEnumerator BuyBeerCoroutine()
    {
        // The Start call and the www assignment run before the first yield, so the busy guard is
        // set as soon as StartCoroutine returns.
        AppManager.instance.StartLoadingAnimation(canvas);

        www = new CharacterObjectWebservice().BuyBeer();
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        www = null;
        if (resultWebserviceObject == null || resultWebserviceObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, resultWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : resultWebserviceObject.Message);
        }
        else
        {
            RefreshData(resultWebserviceObject);
            AppManager.instance.StopLoadingAnimation();
        }
    }

    public void ClickDrinkWine()
    {
        // Only opens the confirm panel; the crystal price in the prompt is fixed text.
        textConfirmation.text = "Drink wine for 12 crystals. Confirm?";
        action = ACTION.BUY_WINE;
        panelConfirmAction.SetActive(true);
    }

    public void ClickYesConfirmAction()
    {
        // While a request runs, the tap is ignored and the confirm panel stays open. action is not
        // reset afterwards, but each opening handler sets it again.
        if(www == null)
        {
            panelConfirmAction.SetActive(false);

            switch (action)
            {
                case ACTION.BUY_WINE:
                    StopCoroutine("BuyWineCoroutine");
                    StartCoroutine("BuyWineCoroutine");
                    break;

                case ACTION.RESET_SKILLS:
                    StopCoroutine("ResetSkillPointsCoroutine");
                    StartCoroutine("ResetSkillPointsCoroutine");
                    break;
            }
        }
    }

    IEnumerator ResetSkillPointsCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);

        www = new CharacterObjectWebservice().ResetSkillPoints();
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        www = null;
        if (resultWebserviceObject == null || resultWebserviceObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, resultWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : resultWebserviceObject.Message);
        }
        else
        {
            RefreshData(resultWebserviceObject);
            AppManager.instance.StopLoadingAnimation();
        }
    }

    IEnumerator BuyWineCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);

        www = new CharacterObjectWebservice().BuyWine();
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        www = null;
        if (resultWebserviceObject == null || resultWebserviceObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, resultWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : resultWebserviceObject.Message);
        }
        else
        {
            RefreshData(resultWebserviceObject);
            AppManager.instance.StopLoadingAnimation();
        }
    }

    /// <summary>
    /// Stops any coroutine named UpdateOvertimeCoroutine on this behaviour before storing the new
    /// time from the response.
    /// </summary>
    void RefreshData(RESULTWebserviceObject resultWebserviceObject)
    {
        textQuantityGold.text = resultWebserviceObject.CharacterObject.Gold.ToString();
        textQuantityCrystal.text = resultWebserviceObject.Crystal.ToString();

        StopCoroutine("UpdateOvertimeCoroutine");
        time = resultWebserviceObject.CharacterObject.RemainingNewVungleTime;
    }

    public void ClickNoConfirmAction()
    {
        // Closing with No clears the pending action, so a later Yes with no new choice runs
        // nothing.
        panelConfirmAction.SetActive(false);
        action = ACTION.UNDEFINED;
    }

    public void ClickResetSkillPoints()
    {
        textConfirmation.text = "Reset my skill points for 50 crystals. Confirm?";
        action = ACTION.RESET_SKILLS;
        panelConfirmAction.SetActive(true);
    }
}
