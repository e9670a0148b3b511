using UnityEngine;

public class lewspawn : MonoBehaviour
{
    public GameObject lewprefabVar;

    void Start()
    {
        // One copy at the prefab's own position, once per scene load.
        Instantiate(lewprefabVar);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
