using UnityEngine;
using UnityEngine.UI;

public class hero : MonoBehaviour
{
    public GameObject[] cats;
    // Start is called before the first frame update
    void Start()
    {
       
        // The int overload excludes the maximum, giving indices 0–8. cats needs at least nine
        // entries, and any later ones are never picked.
        cats[Random.Range(0, 9)].gameObject.SetActive(true);
    }

}
