/*
 * Collects sprites from the children of the scene object named "SpriteList" and hands them out in
 * the shuffled order saved by DateManager.
 */
using UnityEngine;

public class RewardsManager : Singleton<RewardsManager>
{
    //正好对应编辑器里要先store再carsprite
    public Sprite[] SpriteList=new Sprite[24];

    private void OnEnable()
    {
        GameObject SpriteLists = GameObject.Find("SpriteList");

        for (int i =0;i<SpriteLists.transform.childCount;i++)
        {

            // Sprites are stored in child order, so the order of the scene hierarchy decides each
            // index.
            SpriteList[i] = SpriteLists.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite;
        }

    }

    /// <summary>
    /// Maps a slot through DateManager's shuffled StoreList: if StoreList[3] is 17, slot 3 gets
    /// SpriteList[17].
    /// </summary>
    public Sprite GetCurSprite(int _index)
    {
        // DateManager.Instance.StoreList[_index] 取出从 Dataset 中随机化的 序号
        return SpriteList[DateManager.Instance.StoreList[_index]];
    }

}
