/*
 * Spawns a prefab in front of the role object, lifted by the given height, turned to the role's
 * rotation and parented to it so it moves with it.
 */
using UnityEngine;

public class RoleEvent : MonoBehaviour {
    public GameObject sosPrefab;//预设物体
    public GameObject waitPrefab;//预设物体
    public GameObject roleObj;
    void Start()
    {
     
    }
    void Update()
    {

    }


    public void SaySos(float height)
    {
        int a = 1;
        Vector3 newPos = CubeService.GetFrontPosition(roleObj.transform.position,0.8f);
        if (a == 1)
        {
            // The prefab's own position is set and then reused as the spawn point; height only
            // raises y.
            sosPrefab.transform.position = new Vector3(newPos.x, newPos.y+height, newPos.z);
            GameObject sos = (GameObject)GameObject.Instantiate(sosPrefab, sosPrefab.transform.position, roleObj.transform.rotation);
            sos.name = "SOSAnimeObj";
            // Setting parent here keeps the copy's world position.
            sos.transform.parent = roleObj.transform;
        }

        else
        {
            waitPrefab.transform.position = new Vector3(newPos.x, newPos.y + height, newPos.z);
            GameObject wait = (GameObject)GameObject.Instantiate(waitPrefab, waitPrefab.transform.position, roleObj.transform.rotation);
            wait.name = "WaitAnimeObj";
            wait.transform.parent = roleObj.transform;
        }
    }
}
