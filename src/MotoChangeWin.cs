/*
 * Runs a simpler moto picker. Awake registers it with the Client singleton; Start finds the
 * MotoChangePanel buttons, begins at moto 0 and wires the arrows, start and buy buttons. The
 * arrows wrap the index around the player's moto list. m_ShowMoto shows start for owned motos
 * (non-zero state) and buy otherwise. Starting opens the battle window and hides the public UI.
 */
using UnityEngine;
//摩托车切换面板
public class MotoChangeWin : MonoBehaviour 
{

	Client m_Client;

	
	GameObject m_Win;

	GameObject m_StartGameBtn;

 
	GameObject m_ButMotoBtn;

 

	/// <summary>
	/// Start sets this to 0, and unlike the main menu it is never written back to player data.
	/// </summary>
	int m_nCurrentMotoIndex;
	 
	void Awake ()
	 {
		m_Client=Client.m_GetInstance();
		m_Client.m_MotoChangeWin=this;	
	}

    void Start()
    {
		m_Win = GameObject.Find("MotoChangePanel");

		m_StartGameBtn = m_Win.transform.Find("StarGame").gameObject;

		 m_ButMotoBtn  = m_Win.transform.Find("Buy").gameObject;

 

		m_nCurrentMotoIndex = 0;

		m_ShowMoto();

		m_WindEvent();

	}

    void Update()
    {

    }
	void m_WindEvent()
	{
		m_Win.transform.Find("back").GetComponent<UIGameEvent>().onClick=m_MotoChange_BackBt_Event;
		m_Win.transform.Find("font").GetComponent<UIGameEvent>().onClick=m_MotoChange_FrontBt_Event;
		m_StartGameBtn.GetComponent<UIGameEvent>().onClick=m_MotoChange_StartGameBt_Event;
		m_ButMotoBtn.GetComponent<UIGameEvent>().onClick=m_MotoChange_BuyBt_Event;
	}
	

	void m_ShowMoto()
	{
		MotoItem motoItem= m_Client.m_nPlayerBase.m_lMotaItmes[m_nCurrentMotoIndex];
 
		m_Client.m_PublicWin.m_ShowMotoName(motoItem);						

		if(motoItem.m_nState==0)
		{
			m_StartGameBtn.SetActive(false);
			m_ButMotoBtn.SetActive(true);
		}
		else
		{
			m_StartGameBtn.SetActive(true);
			m_ButMotoBtn.SetActive(false);
		}
	}

	void m_MotoChange_FrontBt_Event(GameObject obj,int index)
	{
		m_nCurrentMotoIndex--;
		if(m_nCurrentMotoIndex==-1)
		{
			m_nCurrentMotoIndex=m_Client.m_nPlayerBase.m_lMotaItmes.Count-1;
		}
		m_ShowMoto();
	}

	void m_MotoChange_BackBt_Event(GameObject obj,int index)
	{
		m_nCurrentMotoIndex++;
		if(m_nCurrentMotoIndex==m_Client.m_nPlayerBase.m_lMotaItmes.Count)
		{
			m_nCurrentMotoIndex=0;
		}
		m_ShowMoto();
	}

	void m_MotoChange_StartGameBt_Event(GameObject obj,int index)
	{
		 m_Client.ShowBattleWindow();
		 m_Client.m_PublicWin.m_ShowPublic(false);
	}

	void m_MotoChange_BuyBt_Event(GameObject obj,int index)
	{

	}
}
