/*
 * Leaves fading afterimages behind a moving sprite. Update spawns a Shadow copy every few frames
 * while the object moves, and each copy is driven by its own UpdateShadow coroutine that fades it,
 * eases it toward the sprite and destroys it when its life ends. The shadows list and count are
 * shared with OnDisable, which tears down any copies still alive.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;

namespace EffectShadow
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class Shadow2D : MonoBehaviour
    {
        public bool isRealTime;
        //创建影子的帧频
        public int CreatFrame = 2;
        //影子的生命周期
        public float ShadowLife = 0.3f;
        //影子跟随的速度
        public float ShadowFollowSpeed = 2;

        private int frame = 0;
        private Vector3 lastPos;

        private SpriteRenderer spriteRender;

        private int count = 0;
        private List<GameObject> shadows = new List<GameObject>();

        void Start()
        {
            spriteRender = GetComponent<SpriteRenderer>();
        }

        void Update()
        {
            if (lastPos == transform.position)
            {
                return;
            }
            // With CreatFrame 2, frame is 0, 1, then 2 on successive moving frames, so a shadow
            // appears on every third frame that sees movement; lastPos only changes here, so
            // moving means away from the last spawn point.
            if (frame++ >= CreatFrame)
            {
                frame = 0;
                lastPos = transform.position;
                creatShadow();
            }
        }

        void OnDisable()
        {
            // Stopped coroutines never finish, so the afterimages still fading are removed here.
            StopAllCoroutines();
            foreach (GameObject obj in shadows)
            {
                Destroy(obj);
            }
            shadows.Clear();
            count = 0;
        }

        void creatShadow()
        {
            count++;
            // count is the offset below the sprite's sorting order, so a copy made while two
            // others live draws at the order minus three, behind the earlier ones.
            StartCoroutine(UpdateShadow(new Shadow(spriteRender, this.transform, count)));
        }

        IEnumerator UpdateShadow(Shadow s)
        {
            float life = 0;
            Vector3 srcPos = this.transform.position;
            shadows.Add(s.obj);
            while (life < ShadowLife)
            {
                // When isRealTime is true, the afterimage follows the sprite's current frame.
                if (isRealTime)
                {
                    s.r.sprite = spriteRender.sprite;
                }
                life += Time.deltaTime;
                Color c = s.r.color;
                // Alpha falls linearly with age: with ShadowLife 0.3, at life 0.15 it is 0.5.
                c.a = Mathf.Lerp(1, 0, life / ShadowLife);
                s.r.color = c;
                // The copy covers the fraction ShadowFollowSpeed * deltaTime of the remaining gap
                // each frame, about 0.033 at speed 2 and 60 fps, so it trails and then converges
                // on the sprite.
                s.obj.transform.position = Vector3.Lerp(s.obj.transform.position, this.transform.position, ShadowFollowSpeed * Time.deltaTime);
                // The copy is hidden whenever the source renderer is disabled.
                s.obj.SetActive(spriteRender.enabled);
                yield return 1;
            }
            count--;
            shadows.Remove(s.obj);
            DestroyImmediate(s.obj);
            yield return 0;
        }
    }

    public class Shadow
    {
        public GameObject obj;
        public SpriteRenderer r;

        /// <summary>
        /// Copies world position, rotation, local scale, layer, sprite, flips and sorting from the
        /// source; the colour keeps its default, and its alpha is set by UpdateShadow.
        /// </summary>
        public Shadow(SpriteRenderer s, Transform t, int sort)
        {
            obj = new GameObject("shadow");
            obj.transform.position = t.position;
            obj.transform.localScale = t.localScale;
            obj.transform.rotation = t.rotation;
            obj.layer = t.gameObject.layer;
            r = obj.AddComponent<SpriteRenderer>();
            r.sprite = s.sprite;
            r.flipX = s.flipX;
            r.flipY = s.flipY;
            r.sortingLayerID = s.sortingLayerID;
            r.sortingOrder = s.sortingOrder - sort;
        }
    }
}
