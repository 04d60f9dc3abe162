/*
 * Pause-time offer panel for three offers picked by type 0, 1 or 2: type 0 refills the bike's
 * health, type 1 calls m_SetNitrogenCount(3,1), type 2 sets BuffATK to 1000. m_Init shows the
 * panel and its cost. A revive click either spends gold and calls m_PaymentSuccess, or, when gold
 * is short, selects a gift template and places an SDK order. m_PaymentSuccess applies the effect
 * and runs a countdown that unpauses the scene and hides the panel; declining or failure hides it
 * at once.
 */
using UnityEngine;

public class UIRevive : MonoBehaviour 
{
	Client m_Client;
	
	public GameObject 	BtnRevive;
	public GameObject 	BtnUnRevive;
	public UILabel		LabDescription;
	public UILabel		LabPrice;
	
	/// <summary>
	/// Countdown value; m_Init sets it to 3, so the label shows 3, 2, 1, 0 before the panel hides.
	/// </summary>
	int m_count;
	int m_nType;
	/// <summary>
	/// Set from a successful purchase until the panel hides; both button callbacks return early
	/// while it is set, and m_Init clears it.
	/// </summary>
	bool m_isCountDown = false;
	
	void Awake()
	{
		// Starts hidden; m_Init is what shows the panel.
		this.gameObject.SetActive(false);
		m_Client = Client.m_GetInstance();
	}
	
	public void m_Init(int type)
	{
		// Types outside 0..2 are ignored and the panel stays as it was.
		if(type < 0 || type > 2)
			return;
		this.gameObject.SetActive(true);
		m_nType = type;
		BtnRevive.SetActive(true);
		BtnUnRevive.SetActive(true);
		
		BtnRevive.GetComponent<UIGameEvent>().onClick = m_ReviveCB;
		BtnUnRevive.GetComponent<UIGameEvent>().onClick = m_UnReviveCB;
		
		// Reset for each offer so a previous countdown's value or flag does not carry over.
		m_count = 3;
		m_isCountDown = false;
		
		if(type == 0)
		{
			LabDescription.text = "花费3000金币复活";
			// The price label is filled only when gold is short of the cost; with enough gold it
			// is empty because the click pays in gold.
			if(m_Client.m_nPlayerBase.m_nGold < 3000)
				LabPrice.text = "2元3000金币";
			else
				LabPrice.text = string.Empty;
		}
		else if(type == 1)
		{
			LabDescription.text = "花费6000金币购买氮气x3";
			if(m_Client.m_nPlayerBase.m_nGold < 6000)
				LabPrice.text = "4元6000金币";
			else
				LabPrice.text = string.Empty;
		}
		else if(type == 2)
		{
			LabDescription.text = "花费3000金币购买一击必杀";
			if(m_Client.m_nPlayerBase.m_nGold < 3000)
				LabPrice.text = "2元3000金币";
			else
				LabPrice.text = string.Empty;
		}
	}
	
	void m_ReviveCB(GameObject obj,int index)
	{
		if(m_isCountDown)
			return;
		if(m_nType == 0)
		{
			// Gold path: spend, persist, refresh the currency display, then apply the effect
			// through m_PaymentSuccess with success.
			if(m_Client.m_nPlayerBase.m_nGold >= 3000)
			{
				Client.m_GetInstance().m_nPlayerBase.m_UseGold(-3000);
				Client.m_GetInstance().m_nPlayerBase.SaveCurrency();
				
				Client.m_GetInstance().m_PublicWin.m_ShowCurrency();
				
				m_PaymentSuccess(m_nType);
			}
			else
			{
				// 弹出话费礼包
				m_Client.m_PublicWin.m_nGiftType = 15;
				m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(12);
			
				// Without an SDK nothing more happens; this branch does not call m_PaymentSuccess,
				// so the panel stays open with both buttons active.
				if(m_Client.m_RunSdk != null)
				{
					m_Client.m_RunSdk.Order(m_Client.m_PublicWin.m_nGiftTemplate.m_nSdk_Id);
				}
			}
		}
		else if(m_nType == 1)
		{
			if(m_Client.m_nPlayerBase.m_nGold >= 6000)
			{
				Client.m_GetInstance().m_nPlayerBase.m_UseGold(-6000);
				Client.m_GetInstance().m_nPlayerBase.SaveCurrency();
				
				Client.m_GetInstance().m_PublicWin.m_ShowCurrency();
				
				m_PaymentSuccess(m_nType);
			}
			else
			{
				// 弹出话费礼包
				m_Client.m_PublicWin.m_nGiftType = 16;
				m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(9);
				
				if(m_Client.m_RunSdk != null)
				{
					m_Client.m_RunSdk.Order(m_Client.m_PublicWin.m_nGiftTemplate.m_nSdk_Id);
				}
			}
		}
		else if(m_nType == 2)
		{
			if(m_Client.m_nPlayerBase.m_nGold >= 3000)
			{
				Client.m_GetInstance().m_nPlayerBase.m_UseGold(-3000);
				Client.m_GetInstance().m_nPlayerBase.SaveCurrency();
				
				Client.m_GetInstance().m_PublicWin.m_ShowCurrency();
				
				m_PaymentSuccess(m_nType);
			}
			else
			{
				// 弹出话费礼包
				m_Client.m_PublicWin.m_nGiftType = 17;
				m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(12);
				
				if(m_Client.m_RunSdk != null)
				{
					m_Client.m_RunSdk.Order(m_Client.m_PublicWin.m_nGiftTemplate.m_nSdk_Id);
				}
			}
		}
	}
	
	void m_UnReviveCB(GameObject obj,int index)
	{
		if(m_isCountDown)
			return;
		
		// Declining always unpauses; only type 0 also forces the bike into its death state, while
		// types 1 and 2 just close.
		m_Client.m_SceneWin.m_bIsPase = false;
		
		if(m_nType == 0)
		{
			m_Client.m_SceneWin.m_Scene.m_MyMoto.m_StateMachine.ChangeState(m_Client.m_SceneWin.m_Scene.m_MyMoto.m_StateDeath);
			m_Client.m_SceneWin.m_Scene.m_MyMoto.m_bRevive = false;
		}
		
		this.gameObject.SetActive(false);
	}
	
	void m_Countdown()
	{
		LabDescription.text = string.Format("准备开始\n{0}",m_count);
		// Trace: the first tick shows 3 and leaves 2; the fourth tick shows 0, drops to -1 and
		// ends the countdown.
		m_count--;
		if(m_count < 0)
		{
			m_Client.m_SceneWin.m_bIsPase = false;
			CancelInvoke("m_Countdown");
			this.gameObject.SetActive(false);
		}
	}
	
	public void m_PaymentSuccess(int type,int isSuccess = 1)
	{
		if(type < 0 || type > 2)
			return;
		
		// isSuccess defaults to 1; any other value takes the failure branch.
		if(isSuccess == 1)
		{
			if(type == 0)
			{
				m_Client.m_SceneWin.m_Scene.m_MyMoto.m_nHp = m_Client.m_SceneWin.m_Scene.m_MyMoto.m_nHpMax;
				m_Client.m_SceneWin.m_Scene.m_MyMoto.m_Win.m_SetHpBar((float)m_Client.m_SceneWin.m_Scene.m_MyMoto.m_nHp/(float)m_Client.m_SceneWin.m_Scene.m_MyMoto.m_nHpMax);
				m_Client.m_SceneWin.m_Scene.m_MyMoto.m_bRevive = false;
			}
			else if(type == 1)
			{
				m_Client.m_SceneWin.m_Scene.m_SetNitrogenCount(3,1);
			}
			else if(type == 2)
			{
				m_Client.m_SceneWin.m_Scene.m_MyMoto.BuffATK = 1000;
			}
			m_isCountDown = true;
			// First tick after 0.3 s, then every second, so the panel closes about 3.3 s after the
			// purchase.
			InvokeRepeating("m_Countdown",0.3f,1.0f);
			
			// Buttons are hidden so only the countdown remains.
			BtnRevive.SetActive(false);
			BtnUnRevive.SetActive(false);
		}
		else
		{
			// Failure mirrors declining: for type 0 the bike dies, then the scene unpauses and the
			// panel hides.
			if(m_nType == 0)
			{
				m_Client.m_SceneWin.m_Scene.m_MyMoto.m_StateMachine.ChangeState(m_Client.m_SceneWin.m_Scene.m_MyMoto.m_StateDeath);
				m_Client.m_SceneWin.m_Scene.m_MyMoto.m_bRevive = false;
			}
		
			m_Client.m_SceneWin.m_bIsPase = false;
			this.gameObject.SetActive(false);
		}
	}
}
