using UnityEngine;
using System;

/// <summary>
/// <para>Integrates Unity with PHP.</para>
/// </summary>
[System.Serializable]
public class PHPIntegrator : MonoBehaviour
{
    /// <summary>
    /// Stores a reference to the PHPIntegrator
    /// </summary>
    [System.NonSerialized]
    public static PHPIntegrator instance;

    /// <summary>
    /// Unity calls this as the component wakes, so instance is set before any script's Start.
    /// </summary>
    public virtual void Awake()
    {
        instance = this;
    }
}
