using UnityEngine;

public class UIStorySlider : MonoBehaviour {

    public UIScrollBar historySlider; ///< 스토리 스크롤 바
    public Transform logLength; ///< 스토리 이벤트 리스트

    public float sizeSlider; ///< 스크롤 바 사이즈

    public bool onControll; ///< 조작의 유무

    void Awake() {
        sizeSlider = historySlider.barSize; ///< 스크롤 바 사이즈 초기화
    }

    void OnEnable() {
        onControll = false;
    }

    void Start() {

    }

    void Update() {

        SliderValueInit();

        // Resets the bar once, when its size changed since the last adjustment and the view is not
        // already at the end; onControll stops repeats until re-enabled.
        if (historySlider.value < 0.99f && sizeSlider != historySlider.barSize && !onControll) {
            historySlider.value = ReLoadSliderValue();
            sizeSlider = historySlider.barSize;
            onControll = true;
        }
    }
    ///<summary>
    ///<para> 로그가 2개 미만일 때는 초기값 0.44f로 조절 </para>
    ///</summary>
    void SliderValueInit() {
        if ((logLength.childCount < 2)) {
            historySlider.value = 0.44f;
        }
    }

    ///<summary>
    ///<para> 로그가 3개 이상일 때 사이즈를 수정 </para>
    ///</summary>
    ///<returns> 슬라이더의 값을 리턴 </returns>
    float ReLoadSliderValue() {
        // With more than two entries the bar jumps to the end; otherwise it sits just below its
        // bar size.
        return (logLength.childCount > 2) ? 1f : historySlider.barSize - 0.002f;
    }
}
