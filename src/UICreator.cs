/*
 * Loads a GameObject prefab from Resources, or takes a given prefab, and instantiates it under a
 * parent transform. It remembers the last instance so desdroyUI can destroy it, unload unused
 * assets and run garbage collection. Load and instantiation times are logged when logging is on.
 */
using UnityEngine;

public class UICreator{
    /// <summary>
    /// Only the latest instance is kept. A second createUI replaces the reference, so desdroyUI
    /// destroys only the most recent one.
    /// </summary>
    private GameObject ojUI;

    public GameObject createUI(Transform parent, string UIPrefabName) {
        float start = Time.realtimeSinceStartup;
        
        if( GameController.isLog ) {
            Debug.Log( "resouce load start time:" + start );
        }
        Object resource = Resources.Load( UIPrefabName,typeof(GameObject) );
        if( GameController.isLog ) {
            Debug.Log( "resouce load end time:" + Time.realtimeSinceStartup + " | time:" + (Time.realtimeSinceStartup - start) );
        }


        
        // A missing prefab returns null, which callers check before using the result.
        if( resource == null ) {
            Debug.LogWarning("forget make a " + UIPrefabName + " prefab in Resources folder");
            return null;
        }

        start = Time.realtimeSinceStartup;
        if( GameController.isLog ) {
            Debug.Log( "Instantiate start time:" + start );
        }
        ojUI = Object.Instantiate( resource ) as GameObject;
        if( GameController.isLog ) {
            Debug.Log( "Instantiate end time:" + Time.realtimeSinceStartup + " | time:" + (Time.realtimeSinceStartup - start) );
        }

        if( ojUI != null ) {
            ojUI.transform.parent = parent;
        } else {
            Debug.LogWarning( "create " + parent.name + " UI failed" );
        }
        
        return ojUI;
    }

    public GameObject createUI( Transform parent,GameObject uiPrefab ) {

        ojUI = Object.Instantiate( uiPrefab ) as GameObject;
        
        if( ojUI != null ) {
            ojUI.transform.parent = parent;
        } else {
            Debug.LogWarning( "create " + parent.name + " UI failed" );
        }

        return ojUI;
    }

    public void desdroyUI() {
        Object.Destroy( ojUI );
        ojUI = null;
        // Runs after the destroy so the prefab's assets can be released once nothing references
        // them.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
