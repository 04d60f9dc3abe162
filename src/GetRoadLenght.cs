/*
 * Measures a route over numbered road segments and drives a progress bar with it. One shared
 * instance comes from Instance. m_Init(path) must first locate the parent object that holds the
 * segments, and m_Init(RoadTemplate) sets up the distance bar from the template distance.
 * m_SetStartAndEndRoad then finds the start and end segments under the route's first and last
 * points, sums the lengths of the segments between them and switches to the path-length bar.
 * m_SetFillAnount advances whichever bar was set last, and on first reaching 70 percent it may
 * pause the scene and open the revive window, depending on the scene type and standing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetRoadLenght
{
    private static GetRoadLenght getRoadLenght;

    /// <summary>
    /// Segment indices of the route, taken from the integer names of the objects hit by the
    /// downward raycasts; they keep their previous values when a raycast misses.
    /// </summary>
    int bengin, end;

    List<Info> lenght;

    float totalLenght;

    RegistFunction IsInRange;

    GameObject parentRoad;
    UISprite sprite;

    public struct Info
    {
        public float width;
        public float hight;

        public Info(float w, float h)
        {
            width = w;
            hight = h;
        }
    }

    private delegate bool RegistFunction(int index);

    /// <summary>
    /// Makes the 70 percent check fire at most once; only m_Init(RoadTemplate) clears it, not
    /// m_SetStartAndEndRoad.
    /// </summary>
    bool IsShow;

    private GetRoadLenght()
    {
        lenght = new List<Info>();
    }

    public static GetRoadLenght Instance()
    {
        if (getRoadLenght == null)
            getRoadLenght = new GetRoadLenght();
        return getRoadLenght;
    }

    public void m_Init(string path)
    {
        parentRoad = null;
        parentRoad = GameObject.Find(path);
    }

    public void m_Init(RoadTemplate data)
    {
        totalLenght = data.m_nDistance;
        sprite = GameObject.Find("SceneWin/BattleWin/DistanceBar/Distance").GetComponent<UISprite>();
        sprite.fillAmount = 0;

        IsShow = false;
    }

    public void m_SetStartAndEndRoad(Vector3[] vectors, MyMoto moto)
    {
        RaycastHit hit;

        float nCollide1Distance = 0, nCollide2Distance=0;

        // The raycasts only hit colliders on layer 8, up to 100 units below each point.
        if (Physics.Raycast(vectors[0], Vector3.down, out hit, 100,1<<8))
        {
             bengin = int.Parse(hit.collider.gameObject.name);


             Debug.DrawRay(hit.collider.gameObject.transform.position, moto.m_Obj.transform.position, Color.green);

             nCollide1Distance = Vector3.Distance(hit.collider.gameObject.transform.position, moto.m_Obj.transform.position);
             nCollide1Distance = nCollide1Distance - hit.collider.renderer.bounds.size.z / 2;
             Debug.Log("误差"+nCollide1Distance); 
        }


        if (Physics.Raycast(vectors[vectors.Length - 1], Vector3.down, out hit, 100, 1 << 8))
        {
             // One is subtracted, so the segment under the last point is left out of the range.
             end = int.Parse(hit.collider.gameObject.name)-1;


             nCollide2Distance = Vector3.Distance(hit.collider.gameObject.transform.position, vectors[vectors.Length - 1]);
             nCollide2Distance = hit.collider.renderer.bounds.size.z / 2 + nCollide2Distance;
             Debug.Log("误差" + nCollide2Distance); 
        }


        lenght.Clear();

        totalLenght = 0;

        sprite = null;
        
        // When the start index is above the end, the route wraps past the highest index: start 5
        // and end 2 takes 5 and above plus 0 to 2, while start 2 and end 5 takes 2 through 5.
        if (bengin > end)
        {
            IsInRange = m_IsLenghtOr;
        }
        else
        {
            IsInRange = m_IsLenghtAnd;
        }

        Renderer[] mesh = parentRoad.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < mesh.Length; i++)
        {
            // Every child renderer's object name must parse as an integer; each segment in range
            // adds the depth of its bounds along z to the total.
            int index = int.Parse(mesh[i].gameObject.name);

            if (IsInRange(index))
            {
                lenght.Add(new Info(mesh[i].bounds.size.x, mesh[i].bounds.size.z));
                totalLenght += mesh[i].bounds.size.z;
                   

            }
        }


        sprite = GameObject.Find("SceneWin/BattleWin/PathLenghtBar/PathLenght").GetComponent<UISprite>();
        sprite.fillAmount = 0;

		Debug.Log("开始" + bengin + "结束" + end);
        Debug.Log("总路程" + totalLenght); 
    }

    public void m_SetFillAnount(float distance)
    {
        // Each call adds its distance as a fraction of the total: with a total of 500, a distance
        // of 5 adds 0.01, so 70 such calls reach the 0.7 check.
        sprite.fillAmount += distance / totalLenght;

        if (sprite.fillAmount >= 0.7f && !IsShow)
        {
            IsShow = true;
            if (Client.m_GetInstance().m_SceneWin.m_Scene.m_Template.m_nType == 1)
            {
				//到70%时， 仍排在第三或之后
				if (Client.m_GetInstance().m_SceneWin.m_Scene.m_nRank >= Comm.RANK_LEVEL_THREE)
				{
					Client.m_GetInstance().m_SceneWin.m_bIsPase = true;
					Client.m_GetInstance().m_ReviveWin.m_Init(1);
				}
            }
            else if (Client.m_GetInstance().m_SceneWin.m_Scene.m_Template.m_nType == 2 && Client.m_GetInstance().m_SceneWin.m_Scene.m_nKill_Num < Client.m_GetInstance().m_SceneWin.m_Scene.m_Template.m_nKill_Num[2] && !Client.m_GetInstance().m_SceneWin.m_Scene.m_bKOJustOnce)
            {
                Client.m_GetInstance().m_SceneWin.m_bIsPase = true;
                Client.m_GetInstance().m_ReviveWin.m_Init(2);

                Client.m_GetInstance().m_SceneWin.m_Scene.m_bKOJustOnce = true;
            }

        }
    }


    bool m_IsLenghtAnd(int index)
    {
        if (index >= bengin && index <= end)
            return true;
        return false;
    }

    bool m_IsLenghtOr(int index)
    {
        if (index >= bengin || index <= end)
            return true;
        return false;
    }
}
