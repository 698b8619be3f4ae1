/*
 * Moves this object vertically by a fraction, delta, of how far the parent has moved since Awake,
 * while keeping its current x and z.
 */
using UnityEngine;

public class UIMultiScroll2 : MonoBehaviour
{
    public Transform parent;
    public Transform[] transforms;
    Vector3 parentOriPos;
    Vector3 oriPos;
    public float delta = 0.1f;

    void Awake()
    {
        parentOriPos = parent.position;
        oriPos = this.transform.position;
    }

    void LateUpdate()
    {
        Vector3 diff = parent.position - parentOriPos;
        this.transform.position = new Vector3(this.transform.position.x, oriPos.y + diff.y * delta, this.transform.position.z);
    }
}
