/*
 * Shows one buff's icon and remaining time, counting down in 0.1 s steps and destroying its own
 * object once the time drops below zero. Because the coroutine reads the leftTime field on each
 * step, SetLeftTime can change a running countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiBuffIcon : MonoBehaviour
{
    Image img_icon;
    Text txt_time;
    float leftTime;
    private void Awake()
    {
        // Takes the first Image and Text found on this object or its children.
        img_icon = GetComponentInChildren<Image>();
        txt_time = GetComponentInChildren<Text>();
    }
    public float GetLeftTime()
    {
        return leftTime;
    }
    public void SetLeftTime(float _leftTime)
    {
        leftTime = _leftTime;
    }
    public UiBuffIcon Init(BuffR _buffR, float _leftTime)
    {
        img_icon.sprite = _buffR.icon;
        leftTime = _leftTime;
        StartCoroutine(IEnum_update(_buffR));
        return this;
    }
    IEnumerator IEnum_update(BuffR _buffR)
    {
        img_icon.sprite = _buffR.icon;
        // Starting from 1 this runs about 11 steps; the text is rounded to whole seconds.
        while (leftTime >= 0)
        {
            leftTime -= 0.1f;
            txt_time.text = leftTime.ToString("0");
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(gameObject);
    }
}
