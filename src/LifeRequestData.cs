/*
 * Per-row list component holding a request, its toggle, labels and avatar image.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class LifeRequestData : MonoBehaviour
{
    public LifeRequest LifeRequest;
    public Toggle Toggle;
    public Text Text0;
    public Text Text1;
    public RawImage ProfileImage;
}
