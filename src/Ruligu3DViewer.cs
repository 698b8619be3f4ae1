/*
 * Lays the configured items out evenly on a circle under a pivot, spins the pivot by drag, and
 * springs it so one item sits in the front slot. Init must run first, because it builds the items
 * and records the front slot. Once a spring settles, _OnFinish posts the selected table and list
 * index. Update shades the items by depth every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 룰리구 3D 선택 리스트 컨트롤러입니다.
/// </summary>
public class Ruligu3DViewer : MonoBehaviour {
    [Serializable]
    public class LrigInfo {
        public int tblIdx;
        public Vector3 offset;
        public float shadowSize;
    }
    public GameObject goPrefab;
    public Transform pivotRatate;
    public LrigInfo[] lrigIds;

    public float radius;
    public float rotScale = 1.0f;

    float m_angleGap;
    float m_delta;

    Dictionary<int, ItemRuliguList> m_objs = new Dictionary<int, ItemRuliguList>();
    int m_selected = -1;
    Vector3 m_startPos = Vector3.zero;
    Vector3 m_tagetEuler = Vector3.zero;

    public void Init() {
        m_angleGap = Mathf.PI * 2.0f / lrigIds.Length;
        float angle = 0.0f;
        bool isFirst = false;
        for (int i = 0; i < lrigIds.Length; i++) {
            Vector3 pos = Vector3.zero;
            GameObject inst = Instantiate(goPrefab) as GameObject;
            inst.transform.parent = pivotRatate;

            inst.transform.rotation = Quaternion.identity;
            inst.transform.localScale = Vector3.one;

            // Angle 0 gives (0, 0, -radius), the front slot, and growing angles move items toward
            // +x.
            pos.x = Mathf.Sin(angle) * radius;
            pos.z = -Mathf.Cos(angle) * radius;
            pos.y = 0.0f;

            inst.transform.localPosition = pos;

            ItemRuliguList item = inst.GetComponent<ItemRuliguList>();
            item.SetInfo(lrigIds[i].tblIdx, i, angle, lrigIds[i].offset, lrigIds[i].shadowSize);

            m_objs.Add(i, item);
            // Only item 0 takes this branch; its world position becomes the front-slot reference
            // and the first selection.
            if (!isFirst) {
                m_startPos = inst.transform.position;
                isFirst = true;
                m_selected = i;
            }
            angle += m_angleGap;
        }

        // Depth of the front slot from the pivot, which Update uses as its full-brightness scale.
        m_delta = Mathf.Abs(m_objs[m_selected].transform.position.z - pivotRatate.position.z);
        m_objs[m_selected].SetColor(Color.gray);
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SET_SELECTED_LRIG, lrigIds[m_selected].tblIdx, m_objs[m_selected].Idx);
    }

    void OnDrag(Vector2 delta) {
        Vector3 euler = pivotRatate.localRotation.eulerAngles;
        euler.y += delta.x * rotScale;
        pivotRatate.localRotation = Quaternion.Euler(euler);
    }

    void OnDragEnd() {
        float minDistance = float.MaxValue;
        ItemRuliguList targetItem = null;

        foreach (var item in m_objs) {
            float distance = (m_startPos - item.Value.transform.position).sqrMagnitude;
            if (distance < minDistance) {
                targetItem = item.Value;
                minDistance = distance;
            }
        }

        // Rotating the pivot about y by this item's own angle, in degrees, carries the item back
        // to (0, 0, -radius).
        m_tagetEuler.y = targetItem.Angle * (180.0f / Mathf.PI);
        m_selected = targetItem.Idx;

        // The strength given here is replaced on the next line, so the spring runs at 8.
        SpringRotation existing = SpringRotation.Begin(pivotRatate.gameObject, m_tagetEuler, 13f, _OnFinish);
        existing.strength = 8.0f;
    }

    void Update() {
        Color cr = Color.white;

        foreach (var item in m_objs) {
            float z = pivotRatate.position.z - item.Value.transform.position.z;
            // For the front item z equals m_delta, giving a factor of 1; items level with the
            // pivot give 0 and items behind go negative, and both are clamped to 0.5.
            cr = Color.white * Mathf.Clamp(1.0f - ((m_delta - z) / m_delta), 0.5f, 1.0f);
            cr.a = 1.0f;
            // Undoes the pivot's spin so each item keeps an identity world rotation.
            item.Value.transform.rotation = Quaternion.identity;
            item.Value.SetColor(cr);
        }
    }

    void _OnFinish() {
        UINotificationCenter.Instance.PostNotification(NOTIFICATION.SET_SELECTED_LRIG, lrigIds[m_selected].tblIdx, m_objs[m_selected].Idx);
    }

    void _OnMove(object obj) {
        int dir = int.Parse(obj.ToString());

        m_selected += dir;
        // Wraps the index: with 4 items, 0 plus -1 gives (-1+4)%4 = 3.
        m_selected = (m_selected + m_objs.Count) % m_objs.Count;

        m_tagetEuler.y = m_objs[m_selected].Angle * (180.0f / Mathf.PI);
        SpringRotation existing = SpringRotation.Begin(pivotRatate.gameObject, m_tagetEuler, 13f, _OnFinish);
        existing.strength = 8.0f;
    }
}
