/*
 * A serializable MonoBehaviour holding a JSON text asset, a map folder and a prefab path set in
 * the Inspector. Its Start is empty, so nothing here reads them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using CString;

namespace MyMap
{
    [System.Serializable]
    public class MapCreator : MonoBehaviour
    {
        #region public variable
        [SerializeField]
        public TextAsset jsonStr;
        [SerializeField]
        public string mapFolder = string.Empty;
        [SerializeField]
        public string prefabPath = "Prefabs/game/map";
        #endregion

        #region MonoBehaviour method
        void Start()
        {
        }
        #endregion
    }
}
