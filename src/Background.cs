/*
 * Picks the background sprite once at Start from the pictures array. When PlayerPrefs
 * "RewadLevels" is 0, which is also its value when unset, one of the first five sprites is chosen
 * at random. Otherwise "RG_number" selects between pictures[9] and pictures[10], so the array
 * needs at least 11 entries for that branch.
 */
using UnityEngine;


public class Background : MonoBehaviour
{
    public Sprite[] pictures;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("RewadLevels") == 0)
        {
            // Random.Range with int arguments excludes the upper bound, so i is 0 to 4 and only
            // pictures[0] to pictures[4] are used here.
            int i = Random.Range(0, 5);
            GetComponent<SpriteRenderer>().sprite = pictures[i];
        }
        else
        {
            // Odd values from 1 to 31 alternate: those leaving remainder 1 when divided by 4 (1,
            // 5, 9 …) get pictures[9], those leaving remainder 3 (3, 7, 11 …) get pictures[10].
            // For example, 13 gives pictures[9] and 27 gives pictures[10]. Even numbers, 0 and
            // anything above 31 match no case and keep the sprite the SpriteRenderer already had.
            switch (PlayerPrefs.GetInt("RG_number"))
            {
                case 1:
                    GetComponent<SpriteRenderer>().sprite = pictures[9];
                    break;
                case 3:
                    GetComponent<SpriteRenderer>().sprite = pictures[10];
                    break;
                case 5:
                    GetComponent<SpriteRenderer>().sprite = pictures[9];
                    break;
                case 7:
                    GetComponent<SpriteRenderer>().sprite = pictures[10];
                    break;
                case 9:
                    GetComponent<SpriteRenderer>().sprite = pictures[9];
                    break;
                case 11:
                    GetComponent<SpriteRenderer>().sprite = pictures[10];
                    break;
                case 13:
                    GetComponent<SpriteRenderer>().sprite = pictures[9];
                    break;
                case 15:
                    GetComponent<SpriteRenderer>().sprite = pictures[10];
                    break;
                case 17:
                    GetComponent<SpriteRenderer>().sprite = pictures[9];
                    break;
                case 19:
                    GetComponent<SpriteRenderer>().sprite = pictures[10];
                    break;
                case 21:
                    GetComponent<SpriteRenderer>().sprite = pictures[9];
                    break;
                case 23:
                    GetComponent<SpriteRenderer>().sprite = pictures[10];
                    break;
                case 25:
                    GetComponent<SpriteRenderer>().sprite = pictures[9];
                    break;
                case 27:
                    GetComponent<SpriteRenderer>().sprite = pictures[10];
                    break;
                case 29:
                    GetComponent<SpriteRenderer>().sprite = pictures[9];
                    break;
                case 31:
                    GetComponent<SpriteRenderer>().sprite = pictures[10];
                    break;


            }
        }
    }
}
