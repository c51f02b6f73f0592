/*
 * Scrolls a text strip leftward across its grandparent panel as a repeating ticker.
 */
using UnityEngine;

public class nationInfoTextScript : MonoBehaviour
{
    private RectTransform _rt;
    
    private float sliderStartPos;
    private float sliderEndPos;


    // Start is called before the first frame update
    void Start()
    {
        _rt =  this.gameObject.GetComponent<RectTransform>();
        _rt.transform.localEulerAngles = Vector3.zero;

        // The strip is 2.5 times the panel's width and 15 percent of its height, bottom-aligned,
        // and starts at x equal to the panel width.
        float rectPanelWidth = _rt.transform.parent.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta.x;
        float rectPanelHeight = _rt.transform.parent.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta.y;

        _rt.sizeDelta = new Vector2(rectPanelWidth * 2.5f, rectPanelHeight * 0.15f);
        _rt.transform.localPosition = new Vector3(rectPanelWidth, -1 * rectPanelHeight / 2 + _rt.sizeDelta.y / 2, 0);

        sliderStartPos = rectPanelWidth;
        sliderEndPos = -1 * rectPanelWidth;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 75 units per second, and past minus the panel width it jumps back to the start
        // position.
        _rt.transform.localPosition -= new Vector3(Time.deltaTime * 75f, 0, 0);
        if (_rt.transform.localPosition.x < sliderEndPos) {
            _rt.transform.localPosition = new Vector3(sliderStartPos, _rt.transform.localPosition.y, 0);
        }
    }
}
