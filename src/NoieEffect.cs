/*
 * Shows one of the Noizes at a time. Each time OperateTime reaches SpaceTime, the index advances
 * (wrapping to 0 after the last) and only that object stays active.
 */
using UnityEngine;

public class NoieEffect : MonoBehaviour {

    public GameObject[] Noizes;
    public int CurrentIndex;
    public float SpaceTime;
    public float OperateTime;

    void Update () {

        OperateTime += Time.deltaTime;

        if (OperateTime >= SpaceTime)
        {
            OperateTime = 0f;

            CurrentIndex++;
            if (CurrentIndex >= Noizes.Length)
            {
                CurrentIndex = 0;
            }

            for (int i = 0; i < Noizes.Length; i++)
            {
                Noizes[i].SetActive(CurrentIndex == i);
            }
        }
    }
}
