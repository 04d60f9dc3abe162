using UnityEngine;

public class UImotoLight : MonoBehaviour {

    float m_nTime = 0;

    Vector3 screenOut = new Vector3(0,0,-1);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        m_nTime += Time.deltaTime;
        // Once more than 0.02 s accumulates, this re-aims forward at -Z.
        if(m_nTime> 0.02f )
        {
            this.transform.forward = screenOut;
            m_nTime = 0;
        }
	}
}
