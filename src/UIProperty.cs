/*
 * Drives the property panel for the player's currently selected vehicle item. Start looks up its
 * labels, sliders and buttons by path under the "PropertyPanel" object and spawns the item's
 * model. It then fills cost, speed, hp, experience and level readouts from the item's template
 * arrays, indexed by level minus one. The level-up button runs m_UpdateEvent, which spends gold,
 * raises the level, saves and redraws the same readouts. The start button either opens a gift
 * offer for an item in state 0 or saves the selection and opens the battle or map window.
 */
using UnityEngine;

public class UIProperty : MonoBehaviour {

    /// <summary>
    /// Client singleton, fetched in Awake so that Start and every handler can use it; Unity runs
    /// Awake before Start.
    /// </summary>
    private Client m_Client;


    private GameObject m_Win;
    private GameObject m_MotoNode;
    /// <summary>
    /// Index into the player's item list for the item shown here; copied from the player's current
    /// index in Start and used by every handler afterwards.
    /// </summary>
    private int m_nCurrentMotoIndex = 0;
	private GameObject BtnLevelUpObj;
    private UILabel LabCostValue;
    private UILabel LabSpeedValue;
    private UILabel LabLiftValue;
    private UILabel LabExpValue;
    private UILabel LabLevelValue;

    private UISlider SliSpeedProgress;
    private UISlider SliLiftProgress;
    private UISlider SliExpProgress;
    private GameObject m_StarBtn;

    private UIProperty()
    {
    }

	void Awake()
	{
        m_Client = Client.m_GetInstance();
	}

	void Start () {
        m_Client.m_PropertyWin = this;
        // Every lookup below depends on the panel's child paths; if a child is renamed, Find
        // returns null and the following member access throws.
        m_Win = GameObject.Find("PropertyPanel");
        m_MotoNode = m_Win.transform.Find("moto").gameObject;
        BtnLevelUpObj = m_Win.transform.Find("LevelUp").gameObject;
		LabCostValue = m_Win.transform.Find("List/BgInfo/Value").GetComponent<UILabel>();
        LabSpeedValue = m_Win.transform.Find("List/ItemList/0/BgInfo/Value").GetComponent<UILabel>();
        LabLiftValue = m_Win.transform.Find("List/ItemList/1/BgInfo/Value").GetComponent<UILabel>();
        LabExpValue = m_Win.transform.Find("List/ItemList/2/BgInfo/Value").GetComponent<UILabel>();
        LabLevelValue = m_Win.transform.Find("List/ItemList/2/LevelInfo/Value").GetComponent<UILabel>();

		SliSpeedProgress = m_Win.transform.Find("List/ItemList/0/Progress Bar").GetComponent<UISlider>();
        SliLiftProgress = m_Win.transform.Find("List/ItemList/1/Progress Bar").GetComponent<UISlider>();
        SliExpProgress = m_Win.transform.Find("List/ItemList/2/Progress Bar").GetComponent<UISlider>();

        m_StarBtn = m_Win.transform.Find("start").gameObject;

        // Button callbacks are assigned only here, so the buttons do nothing until Start has run.
        BtnLevelUpObj.GetComponent<UIGameEvent>().onClick = m_Property_LevelUpBt_Event;
        m_StarBtn.GetComponent<UIGameEvent>().onClick = m_Main_StartBt_Event;

		m_Client.m_PublicWin.m_ShowReturnBtn();

        m_nCurrentMotoIndex = m_Client.m_nPlayerBase.m_nCurrentMotoIndex;
        m_ShowMoto(m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex]);

        // Template arrays are indexed by level minus one, so a level-1 item reads entry 0; the
        // cost label goes blank once the index passes the end of m_nGold_Update.
        int index = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel - 1;
        if(index < m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nGold_Update.Length)
        {
            LabCostValue.text = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nGold_Update[index].ToString();
        }
        else
        {
            LabCostValue.text = string.Empty;
        }
        float value;

        value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nSpeed[index];
        // The speed slider fills at value/100, and the label adds 8 per level step to twice the
        // template speed: a template speed of 30 at index 2 gives slider 0.3 and label 76.
        SliSpeedProgress.value = value/100.0f;
        LabSpeedValue.text = (value * 2.0f + index * 8.0f).ToString();

        value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nHp[index];
        // The hp slider is scaled against 660, so an hp of 330 fills half the bar.
        SliLiftProgress.value = value / 660.0f;
        LabLiftValue.text = value.ToString();

        float max_value = 0.0f;
        // Experience shows current/required while a next threshold exists; past the end of
        // m_nExp_Update the bar is shown full with a placeholder label.
        if (index < m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update.Length)
        {
            value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nExperience;
            max_value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update[index];
            SliExpProgress.value = value / max_value;
            LabExpValue.text = value.ToString()+"/"+max_value.ToString();
        }
        else
        {
            SliExpProgress.value = 1.0f;
            LabExpValue.text = "--/--";
        }

        value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel;
        // Max level is one more than the number of experience thresholds: with four thresholds, a
        // level-3 item reads 3/5.
        max_value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update.Length+1;
        LabLevelValue.text = value.ToString() + "/" + max_value.ToString();
		// The button text switches to the max-level text once the level exceeds the threshold
		// count.
		if (m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel <= m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update.Length) {
						BtnLevelUpObj.GetComponentInChildren<UILabel> ().text = "升  级";
				} else {
						BtnLevelUpObj.GetComponentInChildren<UILabel> ().text =  "满  级";
				}
        /********************教学*************************/
        if(Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate == 0)
        {
            Client.m_GetInstance().m_Tutorial.m_RegistListen(UITutorial.TUTORIAL_UPDATE_EVENT, BtnLevelUpObj);
            Client.m_GetInstance().m_Tutorial.m_SetMainTutorial(UITutorial.TUTORIAL_UPDATE_EVENT);
        }
	}

    /// <summary>
    /// Replaces the model under m_MotoNode with the item's UI mesh prefab and updates the shared
    /// name display. For state 1, the item at the player's current index is set to state 1, the
    /// current index is pointed at this panel's index, and this item becomes state 2. Start passes
    /// the item at the player's current index, so both writes hit the same item and it ends in
    /// state 2. The scene object TurnNode/Player is hidden.
    /// </summary>
    private void m_ShowMoto(MotoItem motoItem)
    {
        m_ClearMotoModle();
        m_LoadMoto(motoItem.m_nTemplate.m_strUimesh, m_MotoNode);
        m_Client.m_PublicWin.m_ShowMotoName(motoItem);
        if (motoItem.m_nState == 0)
        {

        }
        else if (motoItem.m_nState == 1)
        {
			m_Client.m_nPlayerBase.m_lMotaItmes[m_Client.m_nPlayerBase.m_nCurrentMotoIndex].m_nState = 1;
            m_Client.m_nPlayerBase.m_nCurrentMotoIndex = m_nCurrentMotoIndex;
            motoItem.m_nState = 2;
        }
        GameObject.Find("TurnNode/Player").gameObject.SetActive(false);
    }

    /// <summary>
    /// Button callback; both arguments are ignored.
    /// </summary>
    private void m_Property_LevelUpBt_Event(GameObject obj, int index)
    {
        m_UpdateEvent();
    }

    /// <summary>
    /// Public, so the level-up step can be run outside the button callback. It upgrades only while
    /// the level is below the length of m_nHp.
    /// </summary>
    public void m_UpdateEvent()
    {
        SoundManger.m_playOneShot(Comm.SOUND_BTN);
        if(m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel < m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nHp.Length)
        {
            // Cost is read at the current level minus one, before the level changes: a level-2
            // item pays m_nGold_Update[1].
            if (m_Client.m_nPlayerBase.m_nGold >= m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nGold_Update[m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel-1])
            {
                // The cost is passed negated to m_UseGold; then currency is saved and the shared
                // currency display refreshed.
                m_Client.m_nPlayerBase.m_UseGold(-m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nGold_Update[m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel - 1]);
                m_Client.m_nPlayerBase.SaveCurrency();
                m_Client.m_PublicWin.m_ShowCurrency();
                m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel += 1;
                // Index is recomputed after the increment, so the readouts below show the new
                // level's stats.
                int index = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel - 1;
                if (index < m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nGold_Update.Length)
                {
                    LabCostValue.text = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nGold_Update[index].ToString();
                }
                else
                {
                    LabCostValue.text = string.Empty;
                }
                float value;

                value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nSpeed[index];
                SliSpeedProgress.value = value / 100.0f;
                LabSpeedValue.text = (value * 2.0f + index * 8.0f).ToString();

                value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nHp[index];
                SliLiftProgress.value = value / 660.0f;
                LabLiftValue.text = value.ToString();
                // Item data is saved right after the level change.
                m_Client.m_nPlayerBase.SaveMotoItem();

                float max_value = 0.0f;
                if (index < m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update.Length)
                {
                    value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nExperience;
                    max_value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update[index];
                    SliExpProgress.value = value / max_value;
                    LabExpValue.text = value.ToString() + "/" + max_value.ToString();
                }
                else
                {
                    SliExpProgress.value = 1.0f;
                    LabExpValue.text = "--/--";
                }
                value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel;
                max_value = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update.Length + 1;
                LabLevelValue.text = value.ToString() + "/" + max_value.ToString();
            }
            else
            {
                // Not enough gold: logs a warning and runs the public window's gold button handler
                // as if it had been clicked.
                Debug.LogWarning("金币不够");
                m_Client.m_PublicWin.m_UIPublic_GoldBt_Event(gameObject, 0);
            }
        }
		// Checked after either branch, so the max-level text also appears when the button is
		// pressed on an item already at the top level.
		if(m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel - 1 >= m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update.Length)
		{
			BtnLevelUpObj.GetComponentInChildren<UILabel>().text = "满  级";
		}
	}

	/// <summary>
	/// Loads the prefab at Perfabs/&lt;name&gt; from Resources and instantiates it as a child of
	/// father at the local origin, with zero rotation and a uniform scale of 0.8. The instance is
	/// named after the prefab and returned.
	/// </summary>
	public static GameObject m_LoadMoto(string name, GameObject father)
	{
        string pre_str = "Perfabs/"+name;
        GameObject pre = Resources.Load(pre_str) as GameObject;
        GameObject obj = Instantiate(pre) as GameObject;
        obj.name = name;
        obj.transform.parent = father.transform;
        obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        obj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		return obj;
	}

	public void m_ClearMotoModle()
	{
		// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
		// and every child is removed; the old model still exists until then.
		for (int i = 0; i < m_MotoNode.transform.childCount; i++) {
			Destroy(m_MotoNode.transform.GetChild(i).gameObject);
		}
	}
	
	public void m_Main_StartBt_Event(GameObject obj, int index)
	{
        SoundManger.m_playOneShot(Comm.SOUND_BTN);

        MotoItem motoItem = m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex];
        // For an item in state 0, a gift offer opens instead of starting: template 15 for item
        // index 2 and 14 for all others.
        if (motoItem.m_nState == 0)
        {
            if (m_nCurrentMotoIndex == 2)
            {
                m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(15);
            }
            else
            {
                m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(14);
            }
            m_Client.m_PublicWin.m_ShowGiftInfo();
        }
        else
        {
            // Otherwise the shown item is made current and saved before leaving. With the tutorial
            // flag at 0, the battle window opens behind a loading window and the public bar is
            // hidden; otherwise the map window opens.
            m_Client.m_nPlayerBase.m_nCurrentMotoIndex = m_nCurrentMotoIndex;
			m_Client.m_nPlayerBase.SaveMotoItem();
            if (Client.m_GetInstance().m_nPlayerBase.m_IsTutorial == 0)
            {
                m_Client.SetLoadingWindow(2, "新手教程", 4);
                m_Client.ShowBattleWindow();
                m_Client.m_PublicWin.m_ShowPublic(false);
            }
            else
            {
                m_Client.ShowMapWindow();
            }
            // After leaving, when the SDK popup order is nonzero and the level-up tutorial is
            // done, a gift id is drawn from one of two arrays chosen by m_GetDateType.
            // Random.Range with int bounds excludes the upper bound, so any element can be picked.
            if (m_Client.m_RunSdk.GetPopupOrder() != 0 && Client.m_GetInstance().m_nPlayerBase.m_IsTutorialUpdate != 0)
            {
                int index_num = 0;
                if (m_Client.m_PublicWin.m_GetDateType() == 1)
                {
                    index_num = m_Client.m_PublicWin.m_n10RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n10RMBGift.Length)];
                }
                else
                {
                    index_num = m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n20RMBGift.Length)];
                }

                m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(index_num);
                m_Client.m_PublicWin.m_ShowGiftInfo();
            }
        }
	}

}
