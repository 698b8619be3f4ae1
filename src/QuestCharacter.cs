/*
 * Controls two character image slots for a quest scene. CharLoad clears both textures, and the A
 * and B methods set the texture or visibility of slot 0 and slot 1.
 */
using UnityEngine;

public class QuestCharacter : Master {

    public ChrImageCtrl[] _QuestCharacter = new ChrImageCtrl[2];

    void Start()
    {

    }

    public void CharLoad()
    {
        foreach (ChrImageCtrl chr in _QuestCharacter)
        {
            chr.SetTexture( null );
        }
    }

    public void setCharATex( string texture )
    {
        _QuestCharacter[0].SetTexture( texture );
    }

    public void setCharBTex( string texture )
    {
        _QuestCharacter[1].SetTexture( texture );
    }

    public void ShowA(bool bShow)
    {
        _QuestCharacter[0].gameObject.SetActive(bShow);
    }

    public void ShowB(bool bShow)
    {
        _QuestCharacter[1].gameObject.SetActive(bShow);
    }
}
