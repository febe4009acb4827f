/*
 * Runs an optional UI effect held as a polymorphic reference. Start caches the transform, then
 * either disables the component, so Update never runs and Init is never called, or initializes the
 * effect and forwards each frame's delta time to OnUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiEffectController : MonoBehaviour
{
    [SerializeField]
    bool isStartOnStart;

    /// <summary>
    /// Serialized by reference so the inspector can store a concrete subclass such as Emphasize in
    /// this abstract-typed field.
    /// </summary>
    [SerializeReference]
    UiEffect uiEffect;

    Transform tr;

    private void Start()
    {
        // Must be assigned before Init, because Emphasize.Init parents its clones to
        // _controller.tr.
        tr = transform;
        if (!isStartOnStart)
        {
            enabled = false;
            return;
        }

        uiEffect.Init(this);
    }

    private void Update()
    {
        uiEffect.OnUpdate(Time.deltaTime);
    }


    public abstract class UiEffect
    {
        public virtual void Init(UiEffectController _controller)
        {

        }

        public virtual void OnUpdate(float _delT)
        {

        }
        [System.Serializable]
        public class Emphasize : UiEffect
        {
            [SerializeField]
            private Image img;

            private Image[] imgs;
            [SerializeField]
            private int imgCnt = 3;
            public Emphasize()
            {

            }
            public override void Init(UiEffectController _controller)
            {
                // Creates imgCnt - 1 clones of img, so the default 3 gives two; a count of 1 or
                // less creates none.
                for (int i = 0; i < imgCnt - 1; i++)
                {
                    Image obj = GameObject.Instantiate<Image>(img);
                    JMethod.AttachTo(obj.gameObject, _controller.tr, Vector2.zero);
                }
            }
            public override void OnUpdate(float _delT)
            {

            }
        }
    }
}
