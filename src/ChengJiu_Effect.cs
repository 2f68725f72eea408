/*
 * Spawns a named copy of the assigned prefab and, in one game mode, attaches it to this object at
 * a fixed offset.
 */
using UnityEngine;


public class ChengJiu_Effect : MonoBehaviour
{
    public GameObject obj;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CJ_Effect()
    {
        GameObject effect = (GameObject)GameObject.Instantiate(obj);
        effect.name = "AchievementEffect";
        // Other modes leave the copy unparented, keeping the prefab's transform.
        if (CubeConst.GAME_MODE == 4)
        {
            effect.transform.parent = this.gameObject.transform;
            effect.transform.localPosition = new Vector3(0.04629607f, 0.7176901f, 0.6661901f);
            effect.transform.localScale = new Vector3(1f, 1f, 1f);
            Tools.UpdateGameObjectLayer(effect.transform, gameObject.layer);
        }
    }
}
