using UnityEngine;

public class CircleLine : MonoBehaviour
{
    public UITexture _Circle;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setCircle(float fSize, Color color)
    {
        // Casting truncates toward zero, so 12.9 gives width 12; height is always 100.
        _Circle.SetDimensions((int)fSize, 100);
        _Circle.color = color;
    }
}
