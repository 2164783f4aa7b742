using System.Collections;
using System.Text.RegularExpressions;
using InitScriptName;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chest's claim screen and gift preview. reward1 and reward2 are the slots of the two gifts;
/// a slot shows "N hrs" of unlimited lives (its text under "etiket") or "+N" of the booster it is
/// named after. Claim grants what the two shown slots say; DoubleClaim, after a video, twice.
/// </summary>
public class ChestGift : MonoBehaviour
{
    public GameObject[] reward1;
    public GameObject[] reward2;
    public GameObject[] buttons;
    public GameObject[] icons;
    private int chest;
    private int first;
    private int second;

    public void OpenChestGift(int chest, int firstSlot, int secondSlot, int showButtons, int showIcons)
    {
        this.chest = chest;
        first = firstSlot;
        second = secondSlot;
        for (int i = 0; i < this.reward1.Length; i++)
        {
            this.reward1[i].SetActive(i == firstSlot);
        }
        for (int i = 0; i < this.reward2.Length; i++)
        {
            this.reward2[i].SetActive(i == secondSlot);
        }
        foreach (GameObject button in this.buttons)
        {
            button.SetActive(showButtons == 1);
        }
        foreach (GameObject icon in this.icons)
        {
            icon.SetActive(showIcons == 1);
        }
    }

    public void Claim()
    {
        Grant(1);
        gameObject.SetActive(false);
    }

    public IEnumerator DoubleClaim()
    {
        Grant(2);
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The claim screen's video button: a ready video plays, and AdmostStart runs DoubleClaim for
    /// reward id 7 after it.
    /// </summary>
    public void RewardedShow()
    {
        if (AMR.AMRSDK.isRewardedVideoReady())
        {
            AMR.AMRSDK.showRewardedVideo();
            PlayerPrefs.SetInt("RewardedVideoAwards", 7);
        }
    }

    private void Grant(int times)
    {
        GrantSlot(reward1[first], times);
        GrantSlot(reward2[second], times);
        PlayerPrefs.SetInt("ChestClaimed" + chest, 1);
        PlayerPrefs.Save();
    }

    private void GrantSlot(GameObject slot, int times)
    {
        Transform etiket = slot.transform.Find("etiket");
        Transform label = (etiket != null ? etiket : slot.transform).Find("Text");
        string text = label.GetComponent<Text>().text;
        // The label's leading number, after an optional "+", whatever words the language puts after it.
        int count = int.Parse(Regex.Match(text, "^\\+?([0-9]+)").Groups[1].Value) * times;
        if (text.StartsWith("+"))
        {
            PlayerPrefs.SetInt(slot.name, PlayerPrefs.GetInt(slot.name) + count);
        }
        else if (InitScript.Instance.LifesUnlimited == 0)
        {
            InitScript.Instance.LifesUnlimitedOpen(count);
            InitScript.Instance.LifesObjectChange();
        }
        else
        {
            InitScript.Instance.LifesUnlimitedAdd(count);
        }
    }
}
