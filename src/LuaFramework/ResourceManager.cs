/*
 * Loads asset bundles from the data folder under an md5 of their lowercased name. Each bundle's
 * dependencies, read from the manifest, are loaded first, and every loaded bundle stays cached
 * until it is unloaded. Load methods hand their result, as an array, to a C# or Lua callback
 * before returning. A pool keeps deactivated UI objects under this component, and AddPrefabChild
 * reuses one made from the same prefab before making a new copy. Scene loads read the scene name
 * from a bundle, load it through SceneManager and record it in cur_scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaFramework
{
    /// <summary>
    /// Loads asset bundles from the data folder (dependencies first, by the manifest), hands out
    /// their assets, keeps a pool of UI objects for reuse, and loads scenes from bundles.
    /// </summary>
    public class ResourceManager : Manager
    {
        #region public variable
        /// <summary>
        /// The name of the scene last loaded.
        /// </summary>
        public string cur_scene;
        #endregion

        #region private variable
        /// <summary>
        /// Null until Initialize finds the manifest bundle; while it is null, LoadAssetBundle loads
        /// no dependencies.
        /// </summary>
        private AssetBundleManifest manifest;
        /// <summary>
        /// Loaded bundles by the name the caller passed; keys are case-sensitive, although the file
        /// name is lowercased.
        /// </summary>
        private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
        /// <summary>
        /// The pool: collected objects, inactive and parented under this component.
        /// </summary>
        private List<GameObject> cache = new List<GameObject>();
        /// <summary>
        /// The prefab name each copy made by AddPrefabChild came from, because with bCount the
        /// copy's own name gets an index appended.
        /// </summary>
        private Dictionary<GameObject, string> prefabNames = new Dictionary<GameObject, string>();
        /// <summary>
        /// Buttons that already have the sound listener.
        /// </summary>
        private HashSet<Button> soundButtons = new HashSet<Button>();
        #endregion

        #region asset bundles
        /// <summary>
        /// A bundle's file name in the data folder.
        /// </summary>
        public string GetConfusePath(string assetPath)
        {
            // For example, "UI/Login" and "ui/login" both map to the md5 of "ui/login".
            return Util.md5(assetPath.ToLower());
        }

        public void Initialize(string manifestName, Action initOK)
        {
            // On the first call, the manifest bundle itself loads without dependencies, because
            // manifest is still null here.
            AssetBundle ab = LoadAssetBundle(manifestName);
            if (ab != null)
            {
                manifest = ab.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            }
            // initOK runs even when the manifest bundle is missing.
            if (initOK != null)
            {
                initOK();
            }
        }

        public void UnloadAssetBundle(string abName)
        {
            AssetBundle ab;
            if (bundles.TryGetValue(abName, out ab))
            {
                // Unload(false) frees the bundle but leaves assets already loaded from it in use.
                ab.Unload(false);
                bundles.Remove(abName);
            }
        }

        public void UnloadAllBundle()
        {
            foreach (AssetBundle ab in bundles.Values)
            {
                ab.Unload(false);
            }
            bundles.Clear();
        }

        public GameObject LoadGoFromBundle(AssetBundle bundle, string name)
        {
            return bundle.LoadAsset<GameObject>(name);
        }

        /// <summary>
        /// From the cache, else its dependencies first, then the file; null when the file is missing.
        /// </summary>
        private AssetBundle LoadAssetBundle(string abName)
        {
            AssetBundle ab;
            if (bundles.TryGetValue(abName, out ab))
            {
                return ab;
            }
            if (manifest != null)
            {
                // Recursive through the cache: a dependency already loaded returns at once, and a
                // missing one is logged while this bundle still loads.
                foreach (string dep in manifest.GetAllDependencies(abName))
                {
                    LoadAssetBundle(dep);
                }
            }
            ab = AssetBundle.LoadFromFile(Util.DataPath + GetConfusePath(abName));
            if (ab == null)
            {
                Debug.LogError("AssetBundle not found: " + abName);
                return null;
            }
            Debug.Log("AssetBundle loaded: " + abName);
            bundles[abName] = ab;
            return ab;
        }

        /// <summary>
        /// The named assets in that order (null where the bundle lacks one), or all when names is null.
        /// </summary>
        private Object[] LoadAssets(string abName, Type type, string[] names)
        {
            AssetBundle ab = LoadAssetBundle(abName);
            if (ab == null)
            {
                // A missing bundle gives an empty array, so callbacks still run.
                return new Object[0];
            }
            if (names == null)
            {
                return ab.LoadAllAssets(type);
            }
            Object[] assets = new Object[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // LoadAsset gives null for a name the bundle lacks, which keeps positions aligned
                // with names: names a, x, b with no x give A, null, B.
                assets[i] = ab.LoadAsset(names[i], type);
            }
            return assets;
        }
        #endregion

        #region loading assets
        public void LoadPrefab(string abName, LuaFunction func)
        {
            // The cast makes Call pass the array as a single argument; without it, the array would
            // fill Call's params list and each asset would become a separate argument.
            func.Call((object)LoadAssets(abName, typeof(GameObject), null));
        }

        public void LoadPrefab(string abName, Action<Object[]> func)
        {
            func(LoadAssets(abName, typeof(GameObject), null));
        }

        public void LoadPrefab(string abName, string[] assetNames, LuaFunction func)
        {
            func.Call((object)LoadAssets(abName, typeof(GameObject), assetNames));
        }

        public void LoadPrefab(string abName, string[] assetNames, Action<Object[]> func)
        {
            func(LoadAssets(abName, typeof(GameObject), assetNames));
        }

        public void LoadPrefab(string abName, string[] assetNames, Action<Object[]> func, LuaFunction finish)
        {
            LoadPrefab(abName, assetNames, func);
            // finish runs after func returns, since loading here completes before the call
            // returns.
            finish.Call();
        }

        /// <summary>
        /// Assets of the UnityEngine type of that short name, such as Sprite or TextAsset.
        /// </summary>
        public void LoadOthers(string abName, string typeName, string[] assetNames, Action<Object[]> func)
        {
            // For example, typeName "Sprite" looks up UnityEngine.Sprite in the assembly that
            // defines UnityEngine.Object.
            func(LoadAssets(abName, typeof(Object).Assembly.GetType("UnityEngine." + typeName), assetNames));
        }

        public void LoadTexture(string abName, LuaFunction func)
        {
            func.Call((object)LoadAssets(abName, typeof(Texture2D), null));
        }

        public void LoadTexture(string abName, string[] assetNames, LuaFunction func)
        {
            func.Call((object)LoadAssets(abName, typeof(Texture2D), assetNames));
        }

        public void LoadTexture(string abName, string typeName, string[] assetNames, Action<Object[]> func)
        {
            // Same as LoadOthers: typeName chooses the asset type.
            LoadOthers(abName, typeName, assetNames, func);
        }

        public void LoadAudio(string abName, string[] assetNames, LuaFunction func)
        {
            func.Call((object)LoadAssets(abName, typeof(AudioClip), assetNames));
        }
        #endregion

        #region object pool
        public void CollectObject(GameObject go)
        {
            // Reparented with worldPositionStays false, so the object keeps its local layout
            // values.
            go.SetActive(false);
            go.transform.SetParent(transform, false);
            cache.Add(go);
        }

        public void CollectAllchild(GameObject go)
        {
            // Loops over a snapshot, because reparenting a child removes it from go and shifts the
            // indices of the rest.
            foreach (Transform child in ChildrenOf(go))
            {
                CollectObject(child.gameObject);
            }
        }

        public int GetCacheCount()
        {
            return cache.Count;
        }

        public void ClearAllCache()
        {
            foreach (GameObject go in cache)
            {
                Destroy(go);
            }
            cache.Clear();
        }

        public void RemoveAllchild(GameObject go)
        {
            foreach (Transform child in ChildrenOf(go))
            {
                // Destroy takes effect at the end of the frame, so the children still count until
                // then.
                Destroy(child.gameObject);
            }
        }

        public RectTransform AddPrefabChild(GameObject parent, GameObject prefab)
        {
            return AddPrefabChild(parent, prefab, false);
        }

        /// <summary>
        /// A kept object made from a prefab of that name, else a new copy, under parent; with bCount
        /// its name ends with its index among the parent's children.
        /// </summary>
        public RectTransform AddPrefabChild(GameObject parent, GameObject prefab, bool bCount)
        {
            // Matches by the recorded prefab name where there is one, else by the object's own
            // name. The null check skips pooled objects already destroyed, which Unity compares
            // equal to null.
            GameObject go = cache.Find(o => o != null && (prefabNames.ContainsKey(o) ? prefabNames[o] : o.name) == prefab.name);
            if (go != null)
            {
                cache.Remove(go);
                go.SetActive(true);
            }
            else
            {
                go = Instantiate(prefab);
                prefabNames[go] = prefab.name;
            }
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // The sibling index is read after SetParent, when the object is the last child; under
            // a parent that already has two children, prefab "Item" becomes "Item2".
            go.name = bCount ? prefab.name + go.transform.GetSiblingIndex() : prefab.name;
            // Null when the prefab has no RectTransform.
            return go.GetComponent<RectTransform>();
        }

        private static List<Transform> ChildrenOf(GameObject go)
        {
            List<Transform> children = new List<Transform>();
            for (int i = 0; i < go.transform.childCount; i++)
            {
                children.Add(go.transform.GetChild(i));
            }
            return children;
        }
        #endregion

        #region UI helpers
        public RectTransform GetChildRect(GameObject go)
        {
            // The first child's RectTransform, or null when there are no children.
            return go.transform.childCount > 0 ? go.transform.GetChild(0).GetComponent<RectTransform>() : null;
        }

        public RectTransform ChangeRectParent(GameObject obj, GameObject parent)
        {
            RectTransform rect = obj.GetComponent<RectTransform>();
            rect.SetParent(parent.transform, false);
            rect.localPosition = Vector3.zero;
            rect.localScale = Vector3.one;
            return rect;
        }

        /// <summary>
        /// A new GameObject with a RectTransform and the UI component of that name; null for another name.
        /// </summary>
        public Object CreateUIObject(string className)
        {
            Type type = className == "Image" ? typeof(Image) : className == "Button" ? typeof(Button) : className == "Text" ? typeof(Text) : null;
            if (type == null)
            {
                return null;
            }
            GameObject go = new GameObject(className, typeof(RectTransform));
            go.AddComponent(type);
            return go;
        }

        /// <summary>
        /// go's Button, added when missing, whose click plays the default button sound.
        /// </summary>
        public Button AddButton(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            if (button == null)
            {
                button = go.AddComponent<Button>();
            }
            // Add returns false for a button seen before, so repeated calls do not stack click
            // listeners.
            if (!soundButtons.Add(button))
            {
                return button;
            }
            button.onClick.AddListener(() =>
            {
                // The sound manager is looked up at each click, so it need not exist when the
                // button is set up; with no manager or no default sound, the click is silent.
                SoundManager sound = AppFacade.Instance.GetManager<SoundManager>("SoundManager");
                if (sound != null && !string.IsNullOrEmpty(sound.BtDefautSound))
                {
                    sound.Play(sound.BtDefautSound);
                }
            });
            return button;
        }

        public void SetImgAlpha(Image img, float alpha)
        {
            Color color = img.color;
            color.a = alpha;
            img.color = color;
        }

        public void SetImgGray(Image img, float grayParm)
        {
            // Sets red, green and blue to grayParm and keeps alpha; 0.5 gives a mid-gray tint.
            img.color = new Color(grayParm, grayParm, grayParm, img.color.a);
        }
        #endregion

        #region scenes
        public void LoadSceneBundle(string sceneName, Action<Object[]> func)
        {
            func(LoadAssets(sceneName, typeof(Object), null));
        }

        public void LoadSceneAsync(string abName, LuaFunction func, LuaFunction finish)
        {
            StartCoroutine(OnLoadSceneAsync(abName, func, finish));
        }

        public void LoadSceneSync(string abName, LuaFunction func, LuaFunction finish)
        {
            // A missing bundle returns without calling func or finish.
            string scene = SceneOf(abName);
            if (scene == null)
            {
                return;
            }
            SceneManager.LoadScene(scene);
            func.Call(1);
            cur_scene = scene;
            finish.Call();
        }

        /// <summary>
        /// The name of the scene that the bundle lists as Name.unity; null when the bundle is missing.
        /// </summary>
        private string SceneOf(string abName)
        {
            AssetBundle ab = LoadAssetBundle(abName);
            // Uses the bundle's first scene path: "Assets/Scenes/Battle.unity" gives "Battle".
            return ab == null ? null : Path.GetFileNameWithoutExtension(ab.GetAllScenePaths()[0]);
        }

        private IEnumerator OnLoadSceneAsync(string abName, LuaFunction func, LuaFunction finish)
        {
            string scene = SceneOf(abName);
            if (scene == null)
            {
                yield break;
            }
            AsyncOperation op = SceneManager.LoadSceneAsync(scene);
            while (!op.isDone)
            {
                // Reports progress once per frame while loading, then once more after isDone,
                // before cur_scene is set and finish runs.
                func.Call(op.progress);
                yield return null;
            }
            func.Call(op.progress);
            cur_scene = scene;
            finish.Call();
        }
        #endregion
    }
}
