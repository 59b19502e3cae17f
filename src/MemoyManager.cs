/*
 * On a low-memory warning, logs it, unloads unused Unity assets, then forces garbage collection.
 */
using UnityEngine;
//Add this script to gameobject
public class MemoyManager : MonoBehaviour {
    public void ReceivedMemoryWarning(string message) {
        Debug.Log("Memory Manager RECEIVED LOW MEMORY WARNING!");
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
