/*
 * Pulses three copies of an Image outward, growing and fading, while the RectTransform's anchored
 * position lies within ±700 by ±400. Start creates the copies, Update checks the position every
 * 0.2 s, and two coroutines run the staggered pulses. OnDisable stops the pulses and resets the
 * copies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class UiAniImageEmphasize : MonoBehaviour
{
    [SerializeField]
    RectTransform root;
    public AnimationCurve curve_forTween;

    public float maxScaleFactor = 3f;
    public float maxAlpha = 0.75f;

    private ImageIns[] imgInss;
    private void Awake()
    {
        if (!root)
        {
            root = GetComponent<RectTransform>();
        }
    }

    private float t;

    bool isOn;
    bool isInitiated;
    ImageIns origin;
    void Start()
    {
        origin = new ImageIns
        {
            img = GetComponent<Image>(),
            rtr = GetComponent<RectTransform>()
        };

        // The three copies are children of the original with the same sprite, colour and size, and
        // they take no raycasts, so clicks still reach the original.
        imgInss = new ImageIns[3];
        for (int i = 0; i < imgInss.Length; i++)
        {
            GameObject obj = new GameObject("img");

            Image img = obj.AddComponent<Image>();
            img.raycastTarget = false;
            RectTransform rtr = obj.GetComponent<RectTransform>();

            img.sprite = origin.img.sprite;
            img.color = origin.img.color;
            rtr.sizeDelta = origin.rtr.sizeDelta;
            JMethod.AttachTo(rtr.gameObject, origin.rtr, Vector3.zero);

            imgInss[i] = new ImageIns
            {
                img = img,
                rtr = rtr
            };
        }
        // Lets OnDisable skip its reset when it runs before Start has created the copies.
        isInitiated = true;
    }

    IEnumerator IEnum_updateImgInss()
    {
        // Copies start 0.4 s apart, followed by 0.8 s of rest, so each cycle lasts 3 × 0.4 + 0.8 =
        // 2 s.
        while (true)
        {
            for (int i = 0; i < imgInss.Length; i++)
            {
                StartCoroutine("IEnum_updateImgIns", imgInss[i]);
                yield return new WaitForSeconds(0.4f);
            }
            yield return new WaitForSeconds(0.8f);
        }
    }
    IEnumerator IEnum_updateImgIns(ImageIns imgIns)
    {
        Color c = imgIns.img.color;
        // This local t hides the field t that Update uses for its 0.2 s check.
        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime;
            float curvedT = curve_forTween.Evaluate(t);
            float scaleFactor = Mathf.Lerp(1, maxScaleFactor, curvedT);
            // Over one second the scale grows from 1 to maxScaleFactor and alpha falls from
            // maxAlpha to 0, both shaped by the curve.
            float alpha = Mathf.Lerp(maxAlpha, 0, curvedT);

            imgIns.rtr.localScale = new Vector3(scaleFactor, scaleFactor, 1);
            imgIns.img.color = new Color(c.r, c.g, c.b, alpha);
            yield return null;
        }
    }
    private void OnEnable()
    {
        // Coroutines stop on disable, so clearing isOn lets Update start the pulse loop again
        // after re-enabling.
        isOn = false;
    }

    private void OnDisable()
    {
        if (!isInitiated)
        {
            return;
        }

        StopAllCoroutines();
        Color c = origin.img.color;
        for (int i = 0; i < imgInss.Length; i++)
        {
            imgInss[i].rtr.localScale = Vector3.one;
            // Copies go back to full size at maxAlpha, sitting as a static overlay on the
            // original.
            imgInss[i].img.color = new Color(c.r, c.g, c.b, maxAlpha);
        }
    }

    private void Update()
    {
        t += Time.deltaTime;
        if (t < 0.2f)
        {
            return;
        }
        t = 0;
        if (Mathf.Abs (root.anchoredPosition.x) < 700)
        {
            if (Mathf.Abs(root.anchoredPosition.y) < 400)
            {
                if (!isOn)
                {
                    isOn = true;
                    StartCoroutine("IEnum_updateImgInss");
                }
                return;
            }
        }
        if(isOn)
        {
            isOn = false;
            // Called directly, this stops the pulses and resets the copies while the component
            // stays enabled.
            OnDisable();
        }
    }

    public class ImageIns
    {
        public RectTransform rtr;
        public Image img;
    }
}
