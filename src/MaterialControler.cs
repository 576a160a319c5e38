/*
 * Holds an array of materials set in the Inspector and looks one up by its name.
 */
using UnityEngine;

public class MaterialControler : MonoBehaviour
{//管理大量重复性的材质
    #region public variable
    public Material[] mats;
    #endregion
    #region MonoBehaviour method
    private void Awake()
    {
        
    }
    #endregion
    #region public method
    /// <summary>
    /// Linear scan that returns the first material whose name matches exactly and case-sensitively.
    /// It returns null when the array is null or nothing matches, and any later duplicate names are
    /// never returned.
    /// </summary>
    public Material GetMat(string name)
    {
        if(mats == null)
        {
            return null;
        }
        foreach (Material mat in mats)
        {
            if (mat.name.Equals(name))
            {
                return mat;
            }
        }
        return null;
    }
    #endregion
    #region private method
    private void Start()
    {

    }

    private void Update()
    {

    }
    #endregion
}
