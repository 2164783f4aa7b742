using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD badge showing the number of waiting life messages, refreshed whenever the account manager
/// reports a change.
/// </summary>
public class FacebookMessagesHud : MonoBehaviour
	{

		[SerializeField] private Text _messageCountText;
		[SerializeField] private GameObject _notificationBreadCrumb;
		
		[SerializeField] private AskForLivesDialog _askForLivesDialog;
		[SerializeField] private MessagesDialog _messagesDialog;
		
		// Use this for initialization
		private void Start ()
		{
			CheckRequestsForMessages();
		}

		private void CheckRequestsForMessages()
		{
			if (_notificationBreadCrumb != null)
			{
				_notificationBreadCrumb.SetActive(false);
			}

			if (_messageCountText != null)
			{
				// The count is incoming asks plus received gifts; with 0 the text is blanked and
				// the badge hidden, and logged out it is always blank with the badge hidden.
				int askForMessageCount = AccountManager.Instance.LifeRequests.FindAll(x => x.RequestType == EMessageMode.Request).Count;
				int giftCount = AccountManager.Instance.MyLifeRequests.FindAll(x => x.RequestType == EMessageMode.Receive).Count;
				_messageCountText.text = FB.IsLoggedIn ? (askForMessageCount + giftCount).ToString() : string.Empty;
				if (_messageCountText.text == "0" || _messageCountText.text == string.Empty)
				{
					_messageCountText.text = string.Empty;
					_notificationBreadCrumb.SetActive(false);
				}
				else
				{
					_notificationBreadCrumb.SetActive(true);
				}
			}
		}

		private void OnDisable()
		{
			AccountManager.Instance.RequestCountUpdated -= CheckRequestsForMessages;
		}

		/// <summary>
		/// OnDisable drops the subscription, so OnEnable refreshes and takes it up again.
		/// </summary>
		private void OnEnable()
		{
			CheckRequestsForMessages();
			// Unsubscribing first keeps the handler from being added twice.
			AccountManager.Instance.RequestCountUpdated -= CheckRequestsForMessages;
			AccountManager.Instance.RequestCountUpdated += CheckRequestsForMessages;
		}

		public void OnFacebookMessagesButtonClicked()
		{
			if (FB.IsLoggedIn && _messagesDialog != null)
			{
				_messagesDialog.OpenDialog();
			}
		}
	}
