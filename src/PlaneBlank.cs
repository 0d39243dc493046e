/*
 * Drives one plane card in the selection strip: its buy/equip button, its saved ownership state
 * and its grow-when-centered effect. Ownership is a PlayerPrefs int keyed by the GameObject name:
 * -1 shows the price and leads to buying, 0 shows Equip, and 1 shows the green Equipped. Awake
 * reads the price from config and wires the tk2dUIItem events, Start paints the button for the
 * saved state, and Update scales the card up near x = 0. A click buys with coins or equips, going
 * through PlaneContainer to demote the other cards and through the ChangeState coroutine to
 * animate the button.
 */
using System.Collections;
using UnityEngine;

public class PlaneBlank : MonoBehaviour 
{
    protected string planeName;

    [SerializeField]
    float scaledBorder = 2f;

    [SerializeField]
    tk2dTextMesh buttonLabel;

    [SerializeField]
    tk2dSprite buttonBack;

    [SerializeField]
    GameObject coin;

    [SerializeField]
    tk2dUIItem button;

    [SerializeField]
    int price;

    /// <summary>
    /// Price text shown on the button; a subclass may replace it after base Awake.
    /// </summary>
    protected string m_price = string.Empty;

    protected PlanesMenu menu;

    /// <summary>
    /// Guards ChangeState so only one button animation runs at a time.
    /// </summary>
    bool animation;
    /// <summary>
    /// True while the card is enlarged at the center or growing toward it; clicks are accepted only
    /// while it is set.
    /// </summary>
    protected bool scaled;
    protected bool buttonPressed;
    /// <summary>
    /// Static, so an open "Not enough coins" dialog blocks new dialogs from every card until
    /// onDialogClose clears it.
    /// </summary>
    protected static bool isDialogShowed = false; 

    protected virtual void Awake()
    {
        planeName = gameObject.name;

        // The config key is the object name plus "Price", for example "jetPrice" for a card named
        // jet, and its text is parsed as an int.
        m_price = ConfigManager.Instance.configDict[planeName + "Price"].ToString();

        price = int.Parse(m_price);

        // The menu is looked up three parents up, so the card must sit at that depth under the
        // PlanesMenu object.
        menu = transform.parent.parent.parent.GetComponent<PlanesMenu>();

        // Runs before Start reads the state, so the all-planes unlock is already saved when the
        // button is painted.
        CheckUnlockedAllPlanes();

        button.OnDownUIItem += PressButtonDown;
        // OnClick handlers run in subscription order, so ClickOnButton still sees buttonPressed as
        // true before PressButtonUp clears it.
        button.OnClick += ClickOnButton;
        button.OnClick += PressButtonUp;
        button.OnUp += LeaveButton;
    }

    /// <summary>
    /// When the "BuyAllPlanes" flag is 1, every card not already equipped is saved as 0, so its
    /// button shows Equip instead of a price.
    /// </summary>
    protected virtual void CheckUnlockedAllPlanes()
    {
        if(PlayerPrefs.GetInt("BuyAllPlanes", 0) == 1)
        {
            if(PlayerPrefs.GetInt(planeName, -1) != 1)
            {
                PlayerPrefs.SetInt(planeName, 0);
            }
        }
    }

    void Start()
    {
        int state = PlayerPrefs.GetInt(planeName, -1);

        // "jet" is the default plane: owned when it has no saved state, and equipped when no plane
        // is equipped.
        if(planeName == "jet" && state == -1)
        {
            state = 0;
            PlayerPrefs.SetInt(planeName, 0);
        }
        if(planeName == "jet" && transform.parent.GetComponent<PlaneContainer>().SelectPlane() == string.Empty)
        {
            state = 1;
            PlayerPrefs.SetInt(planeName, 1);
        }

        switch (state) 
        {
            case -1:

                if(coin != null)
                {
                    coin.SetActive(true);
                }

                buttonLabel.text = m_price;
                buttonBack.SetSprite("blue button");
                break;
            case 0:

                if(coin != null)
                {
                    coin.SetActive(false);
                }

                buttonLabel.text = LanguageManager.Instance.StringForCurrentLanguage("Equip");
                buttonLabel.transform.localPosition = new Vector3(0f, -0.07f, -0.1f);
                buttonLabel.anchor = TextAnchor.MiddleCenter;
                buttonBack.SetSprite("blue button");
                break;
            case 1:

                if(coin != null)
                {
                    coin.SetActive(false);
                }

                buttonLabel.text = LanguageManager.Instance.StringForCurrentLanguage("Equipped");
                buttonLabel.transform.localPosition = new Vector3(0f, -0.07f, -0.1f);
                buttonLabel.anchor = TextAnchor.MiddleCenter;
                buttonBack.SetSprite("green button");

                // The equipped card is centered at once by shifting the container. It gets the
                // full 1.3 scale with scaled set, so Update does not start another grow animation.
                PlaneContainer container = transform.parent.GetComponent<PlaneContainer>();
                container.SetPlaneToCenter(this.gameObject);
                iTween.Stop(gameObject);
                transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                scaled = true;

                break;
            default:
                break;
        }
    }

    void Update() 
    {
        float posX = transform.position.x;

        // The card counts as centered when its world x lies strictly between -scaledBorder and
        // scaledBorder (-2 and 2 by default); exactly on a border neither branch runs and the
        // current scale state is kept.
        if (posX > -scaledBorder && posX < scaledBorder && !scaled) 
        {
            scaled = true;
            // The opposite coroutine is stopped first so growing and shrinking never fight over
            // localScale.
            StopCoroutine("BlankScaleDown");
            StartCoroutine("BlankScaleUp");
        } 
        else if (posX < -scaledBorder || posX > scaledBorder) 
        {
            if (scaled) 
            {
                scaled = false;
                StopCoroutine("BlankScaleUp");
                StartCoroutine("BlankScaleDown");
            }
        }
    }

    void OnDestroy() 
    {
        button.OnDownUIItem -= PressButtonDown;
        button.OnClick -= ClickOnButton;
        button.OnClick -= PressButtonUp;
        button.OnUp -= LeaveButton;
    }

    /// <summary>
    /// Equips this card without the bounce animation, saving state 1 and switching to the green
    /// look; used when the equip comes from outside this card's own button.
    /// </summary>
    public void Equipped()
    {
        if(coin != null)
        {
            coin.SetActive(false);
        }

        buttonLabel.text = LanguageManager.Instance.StringForCurrentLanguage("Equipped");
        buttonBack.SetSprite("green button");

        PlayerPrefs.SetInt(planeName, 1);
    }

    /// <summary>
    /// Saves the new state at once, even when another animation is running and this call leaves the
    /// visuals unchanged. For states 0 and 1 the button swells, changes label and colour while
    /// enlarged, then bounces back.
    /// </summary>
    public IEnumerator ChangeState(int state) 
    {
        PlayerPrefs.SetInt(planeName, state);

        if(animation == true)
        {
            yield break;
        }

        animation = true;

        switch (state) 
        {
            case -1:

                if(coin != null)
                {
                    coin.SetActive(true);
                }

                buttonLabel.text = m_price;
                buttonBack.SetSprite("blue button");
                break;
            case 0:

                yield return StartCoroutine("ScaleUp");

                if(coin != null)
                {
                    coin.SetActive(false);
                }

                buttonLabel.text = LanguageManager.Instance.StringForCurrentLanguage("Equip");
                buttonLabel.transform.localPosition = new Vector3(0f, -0.07f, -0.1f);
                buttonLabel.anchor = TextAnchor.MiddleCenter;
                buttonBack.SetSprite("blue button");

                yield return StartCoroutine("ScaleDown");

                break;
            case 1:

                yield return StartCoroutine("ScaleUp");

                if(coin != null)
                {
                    coin.SetActive(false);
                }

                buttonLabel.text = LanguageManager.Instance.StringForCurrentLanguage("Equipped");
                buttonBack.SetSprite("green button");

                yield return StartCoroutine("ScaleDown");

                break;
            default:
                break;
        }

        animation = false;
    }

    /// <summary>
    /// Starting at scale 1, the loop steps through 1.04, 1.08, 1.12 and 1.16, one step every 0.02
    /// s, and then snaps to exactly 1.14.
    /// </summary>
    IEnumerator ScaleUp () 
    {
        while(button.transform.localScale.x < 1.14f) 
        {
            button.transform.localScale += new Vector3(0.04f, 0.04f, 0.04f);
            yield return new WaitForSeconds(0.02f);
        }

        button.transform.localScale = new Vector3(1.14f, 1.14f, 1.14f);
    }

    /// <summary>
    /// Shrinks back to 1 in 0.04 steps, overshoots up to 1.04 in 0.02 steps, then settles at 1,
    /// snapping after each phase so the float steps end on exact values.
    /// </summary>
    IEnumerator ScaleDown () 
    {
        while(button.transform.localScale.x > 1f) 
        {
            button.transform.localScale -= new Vector3(0.04f, 0.04f, 0.04f);
            yield return new WaitForSeconds(0.02f);
        }

        button.transform.localScale = new Vector3(1f, 1f, 1f);

        while(button.transform.localScale.x < 1.04f) 
        {
            button.transform.localScale += new Vector3(0.02f, 0.02f, 0.02f);
            yield return new WaitForSeconds(0.02f);
        }

        button.transform.localScale = new Vector3(1.04f, 1.04f, 1.04f);

        while(button.transform.localScale.x > 1f) 
        {
            button.transform.localScale -= new Vector3(0.02f, 0.02f, 0.02f);
            yield return new WaitForSeconds(0.02f);
        }

        button.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Grows by 0.005 per frame, so from 1 the card reaches 1.3 after 60 frames.
    /// </summary>
    IEnumerator BlankScaleUp () 
    {
        while(transform.localScale.x < 1.3f) 
        {
            transform.localScale += new Vector3(0.005f, 0.005f, 0.005f);
            yield return null;
        }
        transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
    }

    IEnumerator BlankScaleDown () 
    {
        while(transform.localScale.x > 1f) 
        {
            transform.localScale -= new Vector3(0.005f, 0.005f, 0.005f);
            yield return null;
        }
        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Only cards that are not equipped get the pressed flag and the shrink-to-0.8 feedback, so an
    /// equipped card's click never reaches the buy or equip branch.
    /// </summary>
    void PressButtonDown(tk2dUIItem btn)
    {
        AudioManager.Instance.PlayButtonTap();

        if(PlayerPrefs.GetInt(planeName, -1) != 1)
        {
            buttonPressed = true;

            iTween.Stop(button.gameObject);
            iTween.ScaleTo(button.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "z", 0.8f, "time", 0.03f, "easetype", iTween.EaseType.easeOutSine));
        }
    }

    void PressButtonUp()
    {
        buttonPressed = false;
    }

    /// <summary>
    /// Returns the button to scale 1 on release, again only for cards that are not equipped.
    /// </summary>
    void LeaveButton()
    {
        if(PlayerPrefs.GetInt(planeName, -1) != 1)
        {
            iTween.Stop(button.gameObject);
            iTween.ScaleTo(button.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.03f, "easetype", iTween.EaseType.easeOutSine));
        }
    }

    /// <summary>
    /// Acts only when the card is centered and the press began on this button. In state -1 with
    /// enough coins, the price is deducted, the plane name is stored for the congratulation popup,
    /// and the card animates to 0; without enough coins, a dialog offers more coins. In state 0,
    /// every card in the container is reset to 0 before this one animates to 1, so it ends as the
    /// container's only equipped card.
    /// </summary>
    protected virtual void ClickOnButton()
    {
        if(scaled && buttonPressed) 
        {
            Debug.Log("Try buy");

            int state = PlayerPrefs.GetInt(planeName, -1);

            if(state == -1) 
            {
                int count = HelperClass.CountOfAllCoins;
                // With 250 coins and a price of 200 the purchase goes through and 50 remain; with
                // 150 coins the dialog opens instead.
                if(count >= price)
                {
                    HelperClass.CountOfAllCoins -= price;
                    HelperClass.BoughtPlane = planeName;

                    menu.CreateCongratulation();

                    StartCoroutine("ChangeState", 0);
                }
                else
                {
                    if(!isDialogShowed)
                    {
                        isDialogShowed = true;
                        UIAlertController.Dialog(
                                                LanguageManager.Instance.StringForCurrentLanguage("Not enough coins"), 
                                                LanguageManager.Instance.StringForCurrentLanguage("Do you want to get more coins?"),
                                                LanguageManager.Instance.StringForCurrentLanguage("Yes"),
                                                LanguageManager.Instance.StringForCurrentLanguage("No"),
                                                onDialogClose
                                                );
                    }
                }
            } 
            else if(state == 0) 
            {
                Debug.Log("Equip " + planeName);

                PlaneContainer container = transform.parent.GetComponent<PlaneContainer>();
                container.ResetState();

                StartCoroutine("ChangeState", 1);
            }
        }
    }

    /// <summary>
    /// A tap on the card glides the container until this card sits at x = 0.
    /// </summary>
    public void ClickOnPlane()
    {
        transform.parent.GetComponent<PlaneContainer>().SetPlaneToCenterSmooth(this.gameObject);
    }

    /// <summary>
    /// Demotes the card to owned, so both 0 and 1 end as 0, and repaints it; unowned cards keep
    /// their price. PlaneContainer calls this on every card before a new equip.
    /// </summary>
    public void ResetState () 
    {
        int state = PlayerPrefs.GetInt(planeName, -1);

        switch (state) 
        {
            case -1:

                if(coin != null)
                {
                    coin.SetActive(true);
                }

                buttonLabel.text = m_price;
                buttonBack.SetSprite("blue button");
                break;
            case 0:
            case 1:

                PlayerPrefs.SetInt(planeName, 0);

                if(coin != null)
                {
                    coin.SetActive(false);
                }

                buttonLabel.text = LanguageManager.Instance.StringForCurrentLanguage("Equip");
                buttonLabel.transform.localPosition = new Vector3(0f, -0.07f, -0.1f);
                buttonLabel.anchor = TextAnchor.MiddleCenter;
                buttonBack.SetSprite("blue button");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// YES opens the purchase menu; any result clears the static flag so a new dialog can open.
    /// </summary>
    protected void onDialogClose(UIAlertController.DialogResult result)
    {
        switch (result)
        {				
        case UIAlertController.DialogResult.YES:
            FindObjectOfType<PlanesMenu>().GoToPurchaseMenu();
            break;

        case UIAlertController.DialogResult.NO :
            break;

        default:
            break;
        }

        isDialogShowed = false;
    }
}
