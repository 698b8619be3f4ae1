using UnityEngine;

/// <summary>
/// 룰리구 아이템 UI입니다.
/// </summary>
public class ItemRuliguList : MonoBehaviour {
    public ImageLoader imageLoader;
    public Transform transShadow;

    int m_idx; ///< 룰리구 리스트 인덱스
    float m_angle = 0; ///< 특정 축을 중심으로 회전하는 회전각도
    Material m_material;

    public int Idx {
        get {
            return m_idx;
        }
    }
    public float Angle {
        get {
            return m_angle;
        }
    }

    void Awake() {
        // The material instance is cached so tinting affects only this item.
        m_material = imageLoader.gameObject.GetComponent<MeshRenderer>().material;
    }

    /// <summary>
    /// 해당 테이블 인덱스를 기준으로 룰리구의 정보를 설정합니다.
    /// </summary>
    /// <param name="lrigIdx">룰리구 테이블 인덱스</param>
    /// <param name="itemIdx">룰리구 리스트 인덱스</param>
    public void SetInfo(int lrigIdx, int itemIdx, float angle, Vector3 offset, float shadowSize) {
        m_idx = itemIdx;
        m_angle = angle;

        CardUnit_Data_Param param = SelectorDB.Instance.GetParam<CardUnit_Data_Param>(lrigIdx);
        imageLoader.LoadTexture("texture_lrigillust", ResPath.GenCardName(CARD_TYPE.RULIGU, param));
        imageLoader.transform.localPosition = offset;
        transShadow.localScale = new Vector3(shadowSize, transShadow.localScale.y, transShadow.localScale.z);
    }

    public void SetColor(Color cr) {
        m_material.SetColor("_TintColor", cr);
    }
}
