/*
 * Builds a list of friends to ask for lives and sends the ask as a Facebook app request. On enable
 * it clears all rows and passes ParseRequests to AccountManager's request loader. ParseRequests
 * makes one row for each Facebook friend that has a matching entry in MyLifeRequests, and caches
 * avatars by Facebook id. Rows whose RequestType is None can be selected, and their toggles fill
 * _askForLifeIdArray, the shared selection that OnSendClicked uses as the recipient list. After a
 * send the recipients are stored in local requests, and their rows are marked AskFor and locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class AskForLivesDialog : MonoBehaviour
{
	[SerializeField]
	private Transform _askForParent;
	[SerializeField]
	private GameObject _askForElement;
	[SerializeField]
	private Toggle _askForAllToggle;
	[SerializeField]
	private Button _askForLivesButton;
	/// <summary>
	/// Avatar cache keyed by Facebook id; ClearUI does not empty it, so reopening the dialog reuses
	/// textures instead of calling the Graph API again.
	/// </summary>
	private Dictionary<string, Texture> m_avatarMap = new Dictionary<string, Texture>();

    private readonly Color TRANSPARENT = new Color(1, 1, 1, 0);

    private const string LIFE_FB_OBJECT_ID = "YOUR_FACEBOOK_OBJECT_ID";

	/// <summary>
	/// Facebook ids currently selected to ask; OnSendClicked sends to exactly this list and its
	/// callback empties it.
	/// </summary>
	[SerializeField]
	private List<string> _askForLifeIdArray = new List<string>();
	
	private void OnEnable()
	{
		ClearUI();
		// ParseRequests is handed over as the callback that builds the rows from the loaded
		// requests.
		AccountManager.Instance.LoadAndParseRequests(ParseRequests);
	}

	private void OnDisable()
	{
		ClearUI();
	}

	/// <summary>
	/// Destroys every row and empties the selection, so each opening starts from current request
	/// data.
	/// </summary>
	private void ClearUI()
	{
		_askForLifeIdArray.Clear();
		foreach (Transform child in _askForParent)
		{
			Destroy(child.gameObject);
		}
		
		_askForAllToggle.SetValue(false);
		_askForLivesButton.interactable = true;
	}
	
	private void ParseRequests()
	{
		// iterate friends
		if (AccountManager.Instance._friendsListResult != null &&
		    AccountManager.Instance._friendsListResult.Friends != null &&
		    AccountManager.Instance._friendsListResult.Friends.Count > 0)
		{
			// Rows follow friends-list order; friends without a Facebook id are skipped.
			foreach (var friendInfo in AccountManager.Instance._friendsListResult.Friends)
			{
				if (friendInfo != null &&
				    friendInfo.FacebookInfo != null &&
				    !String.IsNullOrEmpty(friendInfo.FacebookInfo.FacebookId))
				{
					// find request
					LifeRequest lifeRequest = AccountManager.Instance.MyLifeRequests.Find(x => x.FacebookInfo.FacebookId == friendInfo.FacebookInfo.FacebookId);
					ParseRequestToAskFor(lifeRequest);
				}
			}
		}
		
		// get all ui elements
		List<LifeRequestData> askableRows = 
			_askForParent.GetComponentsInChildren<LifeRequestData>()
				.ToList().FindAll(x => x.LifeRequest.RequestType == EMessageMode.None);

		// The lookup relies on this exact hierarchy under Canvas; if any named object is missing,
		// the chained .transform throws before the toggle state is set.
		GameObject noMessagesBox = GameObject.Find("Canvas").transform.Find("AskForLives").transform.Find("Image").transform.Find(
			"NoMessagesBox").gameObject;
		// Example: three rows that were all already asked leave askableRows at 0, so the
		// all-toggle is disabled and the empty box shown.
		if (askableRows.Count == 0)
		{
			_askForAllToggle.interactable = false;
			noMessagesBox.SetActive(true);
		}
		else
		{
			// An earlier open with nobody to ask left these set.
			_askForAllToggle.interactable = true;
			noMessagesBox.SetActive(false);
		}
		_askForLivesButton.interactable = true;
	}

	private void ParseRequestToAskFor(LifeRequest lifeRequest)
	{
		// A friend with no entry of mine gets no row.
		if (lifeRequest == null) return;
		var askForElement = Instantiate(_askForElement);
		var askForData = askForElement.GetComponent<LifeRequestData>();
		askForData.Toggle.isOn = false;
		askForData.LifeRequest = lifeRequest;
		// None means not yet asked, so the row is selectable and wired to OnAskForElementClicked;
		// any other type is shown checked, locked and with its graphic hidden.
		if (lifeRequest.RequestType == EMessageMode.None)
		{
			askForData.Toggle.targetGraphic.color = Color.white;
			askForData.Toggle.SetValue(false);
			askForData.Toggle.onValueChanged.AddListener(b => OnAskForElementClicked(askForData, b));
			askForData.Text0.text = lifeRequest.FacebookInfo.FullName;
			askForElement.transform.SetParent(_askForParent, true);
		}
		else
		{
			askForData.Toggle.interactable = false;
			askForData.Toggle.targetGraphic.color = TRANSPARENT;
			askForData.Toggle.SetValue(true);
			askForData.Text0.text = lifeRequest.FacebookInfo.FullName;
			askForElement.transform.SetParent(_askForParent, true);
		}

		if (m_avatarMap.ContainsKey(lifeRequest.FacebookInfo.FacebookId))
		{
			Debug.Log("already have this image for " + lifeRequest.FacebookInfo.FacebookId +
			          "("+lifeRequest.FacebookInfo.FullName+")");
			AddProfileImage(askForData, m_avatarMap[lifeRequest.FacebookInfo.FacebookId]);
		}
		else
		{
			Debug.Log("requesting image for " + lifeRequest.FacebookInfo.FacebookId +
			          "("+lifeRequest.FacebookInfo.FullName+")");
			// The picture call is asynchronous; the cache is filled only when it returns, so a
			// second row for the same id built earlier still makes its own request.
			FB.API("/" + lifeRequest.FacebookInfo.FacebookId + "/picture", HttpMethod.GET, result =>
			{
				if (String.IsNullOrEmpty(result.Error) && result.Texture!=null )
				{
					m_avatarMap[lifeRequest.FacebookInfo.FacebookId] = result.Texture;
					// A row destroyed by ClearUI before the reply compares equal to null under
					// Unity's object equality, so the texture is only cached.
					if (askForData != null) AddProfileImage(askForData, result.Texture);
				}
				else
				{
					Debug.Log("Error getting image for " + lifeRequest.FacebookInfo.FullName);
				}
			});
		}
		
		// SetParent with worldPositionStays true keeps world scale, which can change localScale,
		// so it is reset after parenting.
		askForElement.transform.localScale = Vector3.one;
	}

	private void AddProfileImage(LifeRequestData askForData, Texture texture)
	{
		askForData.ProfileImage.texture = texture;
	}

    public void OnAskForAllToggleClicked()
	{
		// Rebuilds the selection from None rows only, so locked rows are never added.
		if (_askForAllToggle.isOn)
		{
			_askForLifeIdArray.Clear();
			foreach (Transform child in _askForParent)
			{
				LifeRequestData askForData = child.gameObject.GetComponent<LifeRequestData>();
				if (askForData.LifeRequest.RequestType == EMessageMode.None)
				{
					askForData.Toggle.SetValue(true);
					askForData.Toggle.targetGraphic.color = TRANSPARENT;
					_askForLifeIdArray.Add(askForData.LifeRequest.FacebookInfo.FacebookId);
				}
			}
		}
		else
		{
			foreach (Transform child in _askForParent)
			{
				LifeRequestData askForData = child.gameObject.GetComponent<LifeRequestData>();
				if (askForData.LifeRequest.RequestType == EMessageMode.None)
				{
					askForData.Toggle.targetGraphic.color = Color.white;
					askForData.Toggle.SetValue(false);
				}
			}
			_askForLifeIdArray.Clear();
		}

		if (_askForLifeIdArray.Count > 0)
		{
			_askForLivesButton.interactable = true;
		}
		else
		{
			_askForLivesButton.interactable = true;
		}
	}

	public void OnAskForElementClicked(LifeRequestData lifeRequestData, bool isToggled)
	{
		// Rows already asked ignore toggles and leave the selection unchanged.
		if (lifeRequestData.LifeRequest.RequestType == EMessageMode.AskFor)
		{
			return;
		}
		
		if (isToggled)
		{
			// The guard keeps the list free of duplicates, so its Count can be compared with the
			// row count below.
			if (!_askForLifeIdArray.Contains(lifeRequestData.LifeRequest.FacebookInfo.FacebookId))
			{
				_askForLifeIdArray.Add(lifeRequestData.LifeRequest.FacebookInfo.FacebookId);
			}
			
			List<LifeRequestData> askableRows = 
				_askForParent.GetComponentsInChildren<LifeRequestData>()
					.ToList().FindAll(x => x.LifeRequest.RequestType == EMessageMode.None);

			// Example: with 3 askable rows, toggling the third on brings Count to 3, which equals
			// 3, so the all-toggle is checked.
			if (_askForLifeIdArray.Count == askableRows.Count)
			{
				_askForAllToggle.SetValue(true);
			}

            lifeRequestData.Toggle.targetGraphic.color = TRANSPARENT;
		}
		else
		{
			// Unchecking any single row also unchecks the all-toggle.
			if (_askForAllToggle.isOn)
			{
				_askForAllToggle.SetValue(false);
			}
			if (_askForLifeIdArray.Contains(lifeRequestData.LifeRequest.FacebookInfo.FacebookId))
			{
				_askForLifeIdArray.Remove(lifeRequestData.LifeRequest.FacebookInfo.FacebookId);
			}
			lifeRequestData.Toggle.targetGraphic.color = Color.white;
		}
		
		if (_askForLifeIdArray.Count > 0)
		{
			_askForLivesButton.interactable = true;
		}
		else
		{
			_askForLivesButton.interactable = true;
		}
	}

	public void OnSendClicked()
	{
		Debug.Log(string.Format("<color=#FF00FF>{0}.OnSendButtonClicked(), {1}</color>", ToString(), "AskFor"));

		// With no friends loaded, nothing is sent.
		if (AccountManager.Instance._friendsListResult != null &&
		    AccountManager.Instance._friendsListResult.Friends != null &&
		    AccountManager.Instance._friendsListResult.Friends.Count > 0)
		{
			// Runs after the Facebook request dialog returns; result.To lists the recipients
			// actually sent to, and is null when the dialog was cancelled or failed.
			FacebookDelegate<IAppRequestResult> callback = result =>
			{
				if (result.To == null) return;
				// Maps recipient id to request id; existing entries are kept, so asking again does
				// not overwrite an earlier request id.
				Dictionary<string, string> requests = AccountManager.Instance.GetLocalRequests();
				foreach (string requestTo in result.To)
				{
					if (!requests.ContainsKey(requestTo))
					{
						requests.Add(requestTo, result.RequestID);
					}
				}
				AccountManager.Instance.SetLocalRequests(requests);

				// Rows are marked by the current selection, not by result.To.
				foreach (Transform child in _askForParent)
				{
					LifeRequestData data = child.GetComponent<LifeRequestData>();
					if (_askForLifeIdArray.Contains(data.LifeRequest.FacebookInfo.FacebookId))
					{
						data.LifeRequest.RequestType = EMessageMode.AskFor;
						data.Toggle.interactable = false;
					}
				}
				_askForLifeIdArray.Clear();

				if (_askForAllToggle.isOn)
				{
					_askForAllToggle.SetValue(false);
				}

				List<LifeRequestData> askableRows =
					_askForParent.GetComponentsInChildren<LifeRequestData>()
						.ToList().FindAll(x => x.LifeRequest.RequestType == EMessageMode.None);;

				if (askableRows.Count == 0)
				{
					_askForAllToggle.interactable = false;
				}
				else
				{
					_askForAllToggle.interactable = true;
				}
				_askForLivesButton.interactable = true;
			};

			string message = MessageTypes.REQUEST_LIFE_MESSAGE;
			OGActionType actionType = OGActionType.ASKFOR;
			var graphId = LIFE_FB_OBJECT_ID;
			string[] toIdsArray = _askForLifeIdArray.ToArray();

			var data = string.Empty;
			var title = "Ask friends";
			// When not logged in, no dialog opens and the callback never runs, so the selection is
			// kept.
			if (FB.IsLoggedIn)
				FB.AppRequest(
					message,
					actionType,
					graphId,
					toIdsArray,
					data,
					title,
					callback
				);
		}
	}

	public void OnCloseClicked()
	{
		// Deactivating triggers OnDisable, which clears rows and selection.
		gameObject.SetActive(false);
	}
}
