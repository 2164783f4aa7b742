/*
 * Shows a dialog with two lists of friend rows: lives friends have sent, which can be accepted,
 * and friends' requests for lives, which can be answered. OpenDialog clears the old rows and asks
 * AccountManager to load requests, and ParseRequests then builds one row per matching entry.
 * Ticking rows fills the two Facebook ID lists, which drive the select-all toggles and the send
 * buttons. Sending goes through a Facebook app request and accepting adds lives; both then remove
 * the handled rows and delete the Graph request. The UIEventSyncExtensions methods let code change
 * a toggle's state without running its click handlers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;

using InitScriptName;
// FRIEND REQUESTS

public static class UIEventSyncExtensions
{
    /// <summary>
    /// Each SetValue swaps in one of these listener-free events, so one instance per control type
    /// serves every control.
    /// </summary>
    private static Slider.SliderEvent emptySliderEvent = new Slider.SliderEvent();
    private static Toggle.ToggleEvent emptyToggleEvent = new Toggle.ToggleEvent();
    private static InputField.OnChangeEvent emptyInputFieldEvent = new InputField.OnChangeEvent();

    /// <summary>
    /// Caches the real event, assigns the value while the empty event is in place so no listener
    /// runs, then restores the cached event so later user input reaches the original handlers.
    /// </summary>
    public static void SetValue(this Slider instance, float value)
    {
        var cache = instance.onValueChanged;
        instance.onValueChanged = emptySliderEvent;
        instance.value = value;
        instance.onValueChanged = cache;
    }

    /// <summary>
    /// Used to tick or untick rows and select-all toggles from code without re-entering
    /// OnRequestElementClicked or OnRequestAllToggleClicked and their receive versions.
    /// </summary>
    public static void SetValue(this Toggle instance, bool value)
    {
        var cache = instance.onValueChanged;
        instance.onValueChanged = emptyToggleEvent;
        instance.isOn = value;
        instance.onValueChanged = cache;
    }

    public static void SetValue(this InputField instance, string value)
    {
        var cache = instance.onValueChanged;
        instance.onValueChanged = emptyInputFieldEvent;
        instance.text = value;
        instance.onValueChanged = cache;
    }
}

public class MessagesDialog : MonoBehaviour
{
    /// <summary>
    /// Profile pictures keyed by Facebook ID. ClearUI does not empty this map, so reopening the
    /// dialog reuses textures that were already fetched.
    /// </summary>
    private Dictionary<string, Texture> m_avatarMap = new Dictionary<string, Texture>();

    private const string LIFE_FB_OBJECT_ID = "YOUR_FB_LIFE_OBJECT_ID";

    /// <summary>
    /// OpenDialog switches to Receive only while this is None, so reopening the dialog keeps the
    /// last tab.
    /// </summary>
    private EMessageMode _uiMessageMode;

    [SerializeField]
    private GameObject _receiveBox, _requestBox, _noMessagesBox;

    [SerializeField]
    private Button _receiveButton, _receiveSendButton, _requestButton, _requestSendButton;

    [SerializeField]
    private Color _haveMessageDisabledColor;

    [SerializeField]
    private Image _haveReceiveMessage, _haveRequestMessage;

    [SerializeField]
    private GameObject _friendElement;

    [SerializeField]
    private Transform _receiveParent, _requestParent;

    [SerializeField]
    private Toggle _requestAllToggle, _receiveAllToggle;

    /// <summary>
    /// Facebook IDs of the ticked request rows, in tick order; these become the recipients in
    /// OnSendButtonClicked.
    /// </summary>
    [SerializeField]
    private List<string> _requestFriendIdArray = new List<string>();

    /// <summary>
    /// Facebook IDs of the ticked receive rows; OnAcceptButtonClicked goes through this list.
    /// </summary>
    [SerializeField]
    private List<string> _receiveFriendIdArray = new List<string>();

    /// <summary>
    /// The first check sets the no-messages box from the receive list alone, and the second can
    /// only hide it or confirm it. For example, with 0 receive rows and 2 request rows it is first
    /// shown and then hidden.
    /// </summary>
    public void OnEnable()
    {
        if (_receiveParent.GetComponentsInChildren<LifeRequestData>().Length > 0)
        {
            _noMessagesBox.SetActive(false);
        }
        else
        {
            _noMessagesBox.SetActive(true);
        }

        if (_requestParent.GetComponentsInChildren<LifeRequestData>().Length > 0)
        {
            _noMessagesBox.SetActive(false);
        }
        else if (_receiveParent.GetComponentsInChildren<LifeRequestData>().Length == 0)
        {
            _noMessagesBox.SetActive(true);
        }
    }

    /// <summary>
    /// ClearUI runs first so rows from an earlier opening are removed before ParseRequests, which
    /// is passed as a callback, adds new ones. Activating the object last triggers OnEnable.
    /// </summary>
    public void OpenDialog()
    {
        Debug.Log(string.Format("<color=#FF00FF>{0}.OpenDialog()</color>", this.GetType().Name));

        ClearUI();

        AccountManager.Instance.LoadAndParseRequests(ParseRequests);

        if (_uiMessageMode == EMessageMode.None)
        {
            ChangeMessageMode(EMessageMode.Receive);
        }
        
        gameObject.SetActive(true);
    }

    /// <summary>
    /// For each friend with a Facebook ID, looks up the first matching entry in LifeRequests and in
    /// MyLifeRequests. Find returns null when there is no match, so one friend can produce zero,
    /// one or two rows.
    /// </summary>
    private void ParseRequests()
    {
        if (AccountManager.Instance._friendsListResult != null && AccountManager.Instance._friendsListResult.Friends != null && AccountManager.Instance._friendsListResult.Friends.Count > 0)
        {
            foreach (FriendInfo friendInfo in AccountManager.Instance._friendsListResult.Friends)
            {
                if (friendInfo != null && friendInfo.FacebookInfo != null && !string.IsNullOrEmpty(friendInfo.FacebookInfo.FacebookId))
                {
                    LifeRequest friendLifeRequest = AccountManager.Instance.LifeRequests.Find((LifeRequest x) => {return x.FacebookInfo.FacebookId == friendInfo.FacebookInfo.FacebookId;});
                    ParseRequestToMessage(friendLifeRequest);

                    LifeRequest myLifeRequest = AccountManager.Instance.MyLifeRequests.Find((LifeRequest x) => {return x.FacebookInfo.FacebookId == friendInfo.FacebookInfo.FacebookId;});
                    ParseRequestToMessage(myLifeRequest);
                }
            }
        }

        // The badge and the select-all toggle of each list are enabled only when that list has at
        // least one row.
        if (_receiveParent.GetComponentsInChildren<LifeRequestData>().Length > 0)
        {
            _haveReceiveMessage.gameObject.SetActive(true);
            _receiveAllToggle.interactable = true;
        }
        else
        {
            _haveReceiveMessage.gameObject.SetActive(false);
            _receiveAllToggle.interactable = false;
        }

        if (_requestParent.GetComponentsInChildren<LifeRequestData>().Length > 0)
        {
            _haveRequestMessage.gameObject.SetActive(true);
            _requestAllToggle.interactable = true;
        }
        else
        {
            _haveRequestMessage.gameObject.SetActive(false);
            _requestAllToggle.interactable = false;
        }
    }

    private void ParseRequestToMessage(LifeRequest lifeRequest)
    {
        // A missing entry, or one that is neither Receive nor Request, joins no list and gets no row.
        if (lifeRequest == null || (lifeRequest.RequestType != EMessageMode.Receive && lifeRequest.RequestType != EMessageMode.Request)) return;
        // isOn is set before any listener is added, so this does not call OnReceiveElementClicked
        // or OnRequestElementClicked.
        GameObject element = Instantiate(_friendElement);
        LifeRequestData elementData = element.GetComponent<LifeRequestData>();
        elementData.Toggle.isOn = false;
        elementData.LifeRequest = lifeRequest;

        // SetParent keeps the world transform, so the local scale is reset to one afterwards to
        // cancel any scaling the parent brings.
        if(lifeRequest.RequestType == EMessageMode.Receive)
        {
            elementData.Toggle.onValueChanged.AddListener(delegate(bool b)
            {
                OnReceiveElementClicked(elementData, b);
            });

            elementData.Text0.text = string.Format("Your friend {0}", lifeRequest.FacebookInfo.FullName);
            elementData.Text1.text = "has sent you a life!";

            element.transform.SetParent(_receiveParent, true);
            element.transform.localScale = Vector3.one;
        }

        // Request rows go under _requestParent, and their ticks feed _requestFriendIdArray through
        // OnRequestElementClicked.
        if(lifeRequest.RequestType == EMessageMode.Request)
        {
            elementData.Toggle.onValueChanged.AddListener(delegate(bool b)
            {
                OnRequestElementClicked(elementData, b);
            });

            elementData.Text0.text = "Help your friend!";
            elementData.Text1.text = string.Format("{0}", lifeRequest.FacebookInfo.FullName);

            element.transform.SetParent(_requestParent, true);
            element.transform.localScale = Vector3.one;
        }

        // A cached texture is applied at once. Otherwise the picture is fetched from the Graph API
        // path "/{id}/picture".
        if(m_avatarMap.ContainsKey(lifeRequest.FacebookInfo.FacebookId))
        {
            Debug.Log(string.Format("already have this image for {0}({1})", 
                lifeRequest.FacebookInfo.FacebookId, lifeRequest.FacebookInfo.FullName));
            AddProfileImage(elementData, m_avatarMap[lifeRequest.FacebookInfo.FacebookId]);
        }
        else
        {
            Debug.Log(string.Format("requesting image for {0}({1})", lifeRequest.FacebookInfo.FacebookId, lifeRequest.FacebookInfo.FullName));
            // This callback may run after the row has been destroyed by ClearUI. The texture is
            // still stored in the map either way, and set only on a row that still exists.
            FB.API(string.Format("/{0}/picture", lifeRequest.FacebookInfo.FacebookId), HttpMethod.GET, delegate(IGraphResult result)
            {
                Debug.Log(string.Format("fetched image for {0}", lifeRequest.FacebookInfo.FullName));
                if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
                {
                    m_avatarMap[lifeRequest.FacebookInfo.FacebookId] = result.Texture;
                    if (elementData != null) AddProfileImage(elementData, result.Texture);                }
                else
                {
                    Debug.Log(string.Format("Error getting image for {0}", lifeRequest.FacebookInfo.FullName));
                }
            });
        }
    }

    private void AddProfileImage(LifeRequestData lifeRequestData, Texture texture)
    {
        lifeRequestData.ProfileImage.texture = texture;
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which calls ClearUI.
    /// </summary>
    public void CloseDialog()
    {
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        ClearUI();
    }

    /// <summary>
    /// Resets both lists to an empty, unselected state. Destroy takes effect at the end of the
    /// frame, so childCount and GetComponentsInChildren still see these rows until then.
    /// </summary>
    void ClearUI()
    {
        _haveRequestMessage.gameObject.SetActive(false);
        _haveReceiveMessage.gameObject.SetActive(false);

        _requestFriendIdArray.Clear();
        _receiveFriendIdArray.Clear();

        foreach (Transform trans in _requestParent)
        {
            Destroy(trans.gameObject);
        }

        foreach (Transform trans in _receiveParent)
        {
            Destroy(trans.gameObject);
        }

        // SetValue is used so the select-all handlers do not run and tick rows that are being
        // destroyed.
        _requestAllToggle.SetValue(false);
        _requestAllToggle.interactable = false;
        _receiveAllToggle.SetValue(false);
        _receiveAllToggle.interactable = false;

        // Both send buttons stay disabled until a row is ticked again.
        _requestSendButton.interactable = false;
        _receiveSendButton.interactable = false;
    }

    public void OnReceiveButtonClicked()
    {
        ChangeMessageMode(EMessageMode.Receive);
    }

    public void OnRequestButtonClicked()
    {
        ChangeMessageMode(EMessageMode.Request);
    }

    /// <summary>
    /// When switched on, rebuilds the ID list from every row, ticking each row through SetValue so
    /// OnRequestElementClicked does not also add it. When switched off, unticks every row and
    /// empties the list. With no rows the list stays empty and the send button stays disabled.
    /// </summary>
    public void OnRequestAllToggleClicked()
    {
        if (_requestAllToggle.isOn)
        {
            _requestFriendIdArray.Clear();

            foreach (Transform trans in _requestParent)
            {
                LifeRequestData elementData = trans.gameObject.GetComponent<LifeRequestData>();
                elementData.Toggle.SetValue(true);
                _requestFriendIdArray.Add(elementData.LifeRequest.FacebookInfo.FacebookId);
            }
        }
        else
        {
            foreach (Transform trans in _requestParent)
            {
                LifeRequestData elementData = trans.gameObject.GetComponent<LifeRequestData>();
                elementData.Toggle.SetValue(false);
            } 
           
            _requestFriendIdArray.Clear();
        }
        
        if (_requestFriendIdArray.Count > 0)
        {
            _requestSendButton.interactable = true;
        }
        else
        {
            _requestSendButton.interactable = false;  
        }
    }

    /// <summary>
    /// A tick adds the ID once. When the count reaches the number of children, select-all is
    /// switched on silently. For example, with 3 rows and 2 ticked, ticking the third gives 3 == 3.
    /// An untick switches select-all off silently before removing the ID.
    /// </summary>
    public void OnRequestElementClicked(LifeRequestData lifeRequestData, bool isToggled)
    {
        if (isToggled)
        {
            if (!_requestFriendIdArray.Contains(lifeRequestData.LifeRequest.FacebookInfo.FacebookId))
            {
                _requestFriendIdArray.Add(lifeRequestData.LifeRequest.FacebookInfo.FacebookId);
            }

            if (_requestFriendIdArray.Count == _requestParent.childCount)
            {
                _requestAllToggle.SetValue(true);
            }
        }
        else
        {
            if (_requestAllToggle.isOn)
            {
                _requestAllToggle.SetValue(false);
            }

            if (_requestFriendIdArray.Contains(lifeRequestData.LifeRequest.FacebookInfo.FacebookId))
            {
                _requestFriendIdArray.Remove(lifeRequestData.LifeRequest.FacebookInfo.FacebookId);
            }
        }

        if (_requestFriendIdArray.Count > 0)
        {
            _requestSendButton.interactable = true;
        }
        else
        {
            _requestSendButton.interactable = false;  
        }
    }

    /// <summary>
    /// Receive-list version of OnRequestAllToggleClicked, with the same rebuild-or-clear steps on
    /// _receiveFriendIdArray.
    /// </summary>
    public void OnReceiveAllToggleClicked()
    {
        if (_receiveAllToggle.isOn)
        {
            _receiveFriendIdArray.Clear();

            foreach (Transform trans in _receiveParent)
            {
                LifeRequestData elementData = trans.gameObject.GetComponent<LifeRequestData>();
                elementData.Toggle.SetValue(true);
                _receiveFriendIdArray.Add(elementData.LifeRequest.FacebookInfo.FacebookId);
            }
        }
        else
        {
            foreach (Transform trans in _receiveParent)
            {
                LifeRequestData  elementData = trans.gameObject.GetComponent<LifeRequestData>();
                elementData.Toggle.SetValue(false);
            }
            _receiveFriendIdArray.Clear();
        }

        if (_receiveFriendIdArray.Count > 0)
        {
            _receiveSendButton.interactable = true;
        }
        else
        {
            _receiveSendButton.interactable = false;
        }
    }

    /// <summary>
    /// Receive-list version of OnRequestElementClicked; the send button is enabled exactly while at
    /// least one receive ID is ticked.
    /// </summary>
    public void OnReceiveElementClicked(LifeRequestData lifeRequestData, bool isToggled)
    {
        if (isToggled)
        {
            if (!_receiveFriendIdArray.Contains(lifeRequestData.LifeRequest.FacebookInfo.FacebookId))
            {
                _receiveFriendIdArray.Add(lifeRequestData.LifeRequest.FacebookInfo.FacebookId);
            }

            if (_receiveFriendIdArray.Count == _receiveParent.childCount)
            {
                _receiveAllToggle.SetValue(true);
            }
        }
        else
        {
            if (_receiveAllToggle.isOn)
            {
                _receiveAllToggle.SetValue(false);
            }

            if (_receiveFriendIdArray.Contains(lifeRequestData.LifeRequest.FacebookInfo.FacebookId))
            {
                _receiveFriendIdArray.Remove(lifeRequestData.LifeRequest.FacebookInfo.FacebookId);
            }
        }

        if (_receiveFriendIdArray.Count > 0)
        {
            _receiveSendButton.interactable = true;
        }
        else
        {
            _receiveSendButton.interactable = false;
        }
    }

    /// <summary>
    /// Acts only when the friends list has entries and the Facebook session is logged in. The
    /// recipients are the request IDs ticked at the moment of the click.
    /// </summary>
    public void OnSendButtonClicked()
    {
        Debug.Log(string.Format("<color=#FF00FF>{0}.OnSendButtonClicked(), {1}</color>", this.ToString(), EMessageMode.Request));

        if (AccountManager.Instance._friendsListResult != null && AccountManager.Instance._friendsListResult.Friends != null && AccountManager.Instance._friendsListResult.Friends.Count > 0)
        {
            FacebookDelegate<IAppRequestResult> CompleteCallback = delegate (IAppRequestResult result)
            {
                // A cancelled or failed send lists no recipients, and nothing changes.
                if (result.To == null) return;
                // Snapshot of the rows taken before any of them is destroyed, used to find each
                // recipient's row.
                List<LifeRequestData> requestDataList = _requestParent.GetComponentsInChildren<LifeRequestData>().ToList();

                foreach (string fbId in result.To)
                {
                    // Recipients are matched against LifeRequests only. A recipient with no entry
                    // there is skipped and its row stays.
                    LifeRequest lifeRequest = AccountManager.Instance.LifeRequests.Find((LifeRequest x) => {return x.FacebookInfo.FacebookId == fbId;});
                    
                    if (lifeRequest != null && requestDataList != null)
                    {
                        LifeRequestData lifeRequestData = requestDataList.Find((LifeRequestData x) => {return x.LifeRequest == lifeRequest;});
                        if (lifeRequestData != null)
                        {
                            // DestroyImmediate rather than Destroy, so the recount below no longer
                            // sees this row within the same frame.
                            DestroyImmediate(lifeRequestData.gameObject);
                        }

                        DeleteMessageId(lifeRequest.RequestId);
                        // Setting the ID to null and the type to None marks the entry as handled.
                        // ParseRequestToMessage skips None entries, so it gets no row on the next
                        // opening. The Graph path was already built inside DeleteMessageId, so
                        // clearing RequestId afterwards does not affect the delete.
                        lifeRequest.RequestId = null;
                        lifeRequest.RequestType = EMessageMode.None;
                    }
                }

                _requestFriendIdArray.Clear();
                if (_requestAllToggle.isOn)
                {
                    _requestAllToggle.SetValue(false);
                }

                // Counts only rows still typed as Request to decide whether the badge and
                // select-all stay enabled.
                var remainingRequestRows = _requestParent.GetComponentsInChildren<LifeRequestData>().ToList().FindAll((LifeRequestData x ) => 
                { 
                    return x.LifeRequest.RequestType == EMessageMode.Request;
                });
                
                if (remainingRequestRows.Count == 0)
                {
                    _requestAllToggle.interactable = false;
                    _haveRequestMessage.gameObject.SetActive(false);
                }
                else
                {
                    _requestAllToggle.interactable = true;
                    _haveRequestMessage.gameObject.SetActive(true);
                }

                // The selection was just emptied, so nothing is left to send.
                _requestSendButton.interactable = false;

                AccountManager.Instance.UpdateRequestCount();
            };

            // If session is open
            string message = "Have this free life!";
            OGActionType actionType = OGActionType.SEND;
            string _lifeObjectId = LIFE_FB_OBJECT_ID;
            string[] to = _requestFriendIdArray.ToArray();
            string exclude_ids = string.Empty;
            string title = "Wanna send free lives?";

            if (FB.IsLoggedIn)
            {
                FB.AppRequest(message, actionType, _lifeObjectId, to, exclude_ids, title, CompleteCallback);
            }
        }
    }

    /// <summary>
    /// Each ticked receive ID with a matching MyLifeRequests entry adds one life, plays the
    /// coroutine on its row, deletes the Graph request and marks the entry None. The ID is removed
    /// from the locally stored request map in every case, and the map is written back once after
    /// the loop.
    /// </summary>
    public void OnAcceptButtonClicked()
    {
        Dictionary<string, string> facebookIdRequestIdDictionary = AccountManager.Instance.GetLocalRequests();
        List<LifeRequestData> receiveDataList = _receiveParent.GetComponentsInChildren<LifeRequestData>().ToList();

        foreach (string fbId in _receiveFriendIdArray)
        {
            LifeRequest lifeRequest = AccountManager.Instance.MyLifeRequests.Find((LifeRequest x) => {return x.FacebookInfo.FacebookId == fbId;});
                
            if (lifeRequest != null && receiveDataList != null)
            {
                InitScript.Instance.AddLife(1);
                LifeRequestData lifeRequestData = receiveDataList.Find((LifeRequestData x) => {return x.LifeRequest == lifeRequest;});
                if (lifeRequestData != null)
                {
                    // StartCoroutine runs the coroutine up to its first yield before the row is
                    // destroyed on the next line.
                    StartCoroutine(InOutManager.instance.FBLife(lifeRequestData.gameObject));
                    DestroyImmediate(lifeRequestData.gameObject);
                }

                DeleteMessageId(lifeRequest.RequestId);
                lifeRequest.RequestId = null;
                lifeRequest.RequestType = EMessageMode.None;
            }

            // Runs even when no MyLifeRequests entry matched, so the stored map drops every ticked
            // ID.
            if (facebookIdRequestIdDictionary.ContainsKey(fbId))
            {
                facebookIdRequestIdDictionary.Remove(fbId);
            }
        }

        AccountManager.Instance.SetLocalRequests(facebookIdRequestIdDictionary);

        _receiveFriendIdArray.Clear();
        if (_receiveAllToggle.isOn)
        {
            _receiveAllToggle.SetValue(false);
        }

        // Counts only rows still typed as Receive to decide whether the receive badge and
        // select-all stay enabled.
        var remainingReceiveRows = _receiveParent.GetComponentsInChildren<LifeRequestData>().ToList().FindAll((LifeRequestData x ) => 
        { 
            return x.LifeRequest.RequestType == EMessageMode.Receive;
        });
                
        if (remainingReceiveRows.Count == 0)
        {
            _receiveAllToggle.interactable = false;
            _haveReceiveMessage.gameObject.SetActive(false);
        }
        else
        {
            _receiveAllToggle.interactable = true;
            _haveReceiveMessage.gameObject.SetActive(true);
        }

        _receiveSendButton.interactable = false;

        AccountManager.Instance.UpdateRequestCount();
    }

    /// <summary>
    /// Hides both boxes and disables both tab buttons, then shows the chosen box and enables the
    /// other tab's button, so the active tab's button is the disabled one. Any mode other than
    /// Receive or Request leaves both boxes hidden and both buttons disabled.
    /// </summary>
    private void ChangeMessageMode(EMessageMode messageMode)
    {
        if (_uiMessageMode != messageMode)
        {
            _uiMessageMode = messageMode;

            Debug.Log(string.Format("<color=#FF00FF>{0}.ChangeMessageMode(), {1}</color>", this.ToString(), messageMode.ToString()));
        
            _receiveBox.SetActive(false);
            _requestBox.SetActive(false);
            _noMessagesBox.SetActive(false);
        
            _receiveButton.interactable = false;
            _requestButton.interactable = false;
        
            switch (messageMode)
            {
                case EMessageMode.Receive:
                    _receiveBox.SetActive(true);
                    _requestButton.interactable = true;
                    break;
                case EMessageMode.Request:
                    _requestBox.SetActive(true);
                    _receiveButton.interactable = true;
                    break;
            }
        
            // The no-messages box shows only when both lists are empty.
            if (_receiveParent.GetComponentsInChildren<LifeRequestData>().Length > 0)
            {
                _noMessagesBox.SetActive(false);
            }
            else
            {
                _noMessagesBox.SetActive(true);
            }
        
            if (_requestParent.GetComponentsInChildren<LifeRequestData>().Length > 0)
            {
                _noMessagesBox.SetActive(false);
            }
            else if (_receiveParent.GetComponentsInChildren<LifeRequestData>().Length == 0)
            {
                _noMessagesBox.SetActive(true);
            }
        
            // A badge is white when its tab button is clickable, meaning the other tab is shown.
            // For example, on Receive the receive badge takes _haveMessageDisabledColor and the
            // request badge is white.
            _haveReceiveMessage.color = _receiveButton.interactable ? Color.white : _haveMessageDisabledColor;
            _haveRequestMessage.color = _requestButton.interactable ? Color.white : _haveMessageDisabledColor;
        }
        else
        {
            Debug.Log(string.Format("<color=#FF00FF>{0}.ChangeMessageMode(), {1}</color>", this.ToString(), "Already on this mode, you can delete this once you've seen it."));
        }
    }

    /// <summary>
    /// Sends a Graph DELETE on "/{idValue}" only while logged in. Failures are only logged, and the
    /// callers have already removed the row and marked the entry None by then.
    /// </summary>
    private void DeleteMessageId(string idValue)
    {
        FacebookDelegate<IGraphResult> cb = delegate(IGraphResult result)
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.LogWarning(string.Format("{0}.DeleteMessageId() -> has error, idValue = {1}, result.Error = {2}", this.ToString(), idValue, result.Error));
            }
        };

        if (FB.IsLoggedIn)
        {
            FB.API(string.Format("/{0}", idValue), HttpMethod.DELETE, cb);
        }
    }
}
