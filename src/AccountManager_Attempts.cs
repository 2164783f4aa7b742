/*
 * Runs the account's cloud login and save as small state machines driven by PlayFab callbacks. A
 * LoginAttempt uses an existing Facebook session to sign in to PlayFab, creating the account when
 * needed. It then fetches the player's stored data and reports success only after that; a failure
 * at either step reports failure. A SaveAttempt collects the gem, progress, ads and per-level star
 * keys from PlayerPrefs and sends them to PlayFab in blocks of at most ten. It retries a failed
 * block and, after the last block, marks the data as migrated. Both expose their current step
 * through a state property.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using Facebook.Unity;

/// <summary>
/// These dude contains nested class for some of the busier things in the AccountManager so that our main file 
////// doesn't get too insanely large.
/// </summary>
public partial class AccountManager
{

    #region Login Attempt

    /// <summary>
    /// Represents a single Log In attempt.
    /// Goes through the following steps:
    ///     1) needs Facebook to be logged in already.
    ///     2) sees if facebook player has playfab account logs in if true and if not creates playfab account and logs in.
    ///     3) retrieves all user data from the cloud.
    /// </summary>
    public class LoginAttempt
    {

        /* USER LOGIN */

        public LoginAttempt (Action loginSuccess, Action loginFailure) 
        {
            // Either callback may be null; it is checked before each call.
            _loginSuccess = loginSuccess;
            _loginFailure = loginFailure;
            LoginState = AccountLoginState.None;
        }

        public LoginResult UserLoginResult { get; private set; }
        public GetUserDataResult UserDataResult { get; private set; }
        public AccountLoginState LoginState { get; private set; }
        public string playfabIdd;
        public string playfabcık;
        private readonly Action _loginSuccess;
        private readonly Action _loginFailure;

        /// <summary>
        /// Starts the chain only when Facebook already holds a session. Otherwise the state stays
        /// at Step1_UserLogin and neither callback ever fires.
        /// </summary>
        public void BeginLogin()
        {
            LoginState = AccountLoginState.Step1_UserLogin;

            if (FB.IsLoggedIn) 
            {
                Debug.Log (string.Format ("<color=#0000FF>{0}.BeginLogin(), FB.IsLoggedIn = {1}, Facebook.Unity.AccessToken.CurrentAccessToken.TokenString = {2}, Facebook.Unity.AccessToken.CurrentAccessToken.UserId = {3}</color>", 
                    ToString(),
                    FB.IsLoggedIn.ToString(),
                    "<hidden>",
                    AccessToken.CurrentAccessToken.UserId));


                    // CreateAccount = true lets one request sign in a returning player and also
                    // create a PlayFab account for a new Facebook user.
                    LoginWithFacebookRequest request = new LoginWithFacebookRequest
                    {
                        AccessToken = AccessToken.CurrentAccessToken.TokenString,
                        CreateAccount = true,
                    };
                    PlayFabClientAPI.LoginWithFacebook (request, OnLoginComplete, OnLoginError);

            }
        }

        private void OnLoginError(PlayFabError playFabError)
        {
            Debug.LogWarning (string.Format ("{0}.OnLoginError(), {1}", ToString(), playFabError.ToString()));
            LoginState = AccountLoginState.LoginFailed;
            HandleLoginFailure();
        }

        /// <summary>
        /// The PlayFab id is also written to PlayerPrefs under "playfabid" so it outlives the
        /// session. Success is not reported yet; the chain goes on to fetch user data.
        /// </summary>
        public void OnLoginComplete(LoginResult loginResult)
        {
            UserLoginResult = loginResult;
            Debug.Log (string.Format ("{0}.OnLoginComplete(), sess={1} playerId={2}", ToString(), "<hidden>", loginResult.PlayFabId));
            playfabcık = loginResult.PlayFabId;
            PlayerPrefs.SetString("playfabid", playfabcık);

            LoginState = AccountLoginState.Step2_RetriveUserData;
            PlayFabClientAPI.GetUserData (new GetUserDataRequest { }, OnUserDataSuccess, OnUserDataFailure);
        }

        private void OnUserDataFailure (PlayFabError playFabError)
        {
            Debug.LogWarning (string.Format ("{0}.OnUserDataFailure(), {1}", ToString(), playFabError.ToString()));
            LoginState = AccountLoginState.LoginFailed;
            HandleLoginFailure();
        }

        /// <summary>
        /// Last step of a login: the success callback runs only here, after both the login and the
        /// data fetch have completed.
        /// </summary>
        private void OnUserDataSuccess (GetUserDataResult userDataResult)
        {
            UserDataResult = userDataResult;

            if (_loginSuccess != null) _loginSuccess();
        }

        private void HandleLoginFailure()
        {
            if (_loginFailure != null) _loginFailure();
        }
    }

    #endregion


    #region Save Attempt

    /// <summary>
    /// Represents a single Save attempt.
    /// </summary>
    public class SaveAttempt
    {
        /// <summary>
        /// Upper bound on keys per UpdateUserData call; larger saves are split into consecutive
        /// blocks.
        /// </summary>
        private const int MAXIMUM_KEYS_PER_SAVE_REQUEST = 10;
        /// <summary>
        /// Retries allowed per block after its first send. A block is sent up to three times:
        /// attempt 0 fails and becomes 1, attempt 1 fails and becomes 2, and then 2 &lt; 2 is
        /// false, so the save ends in Failure.
        /// </summary>
        private const int MAXIMUM_SAVE_REQUEST_ATTEMPTS = 2;

        /// <summary>
        /// Set by QueueResave so that one more full save runs once the current save finishes.
        /// </summary>
        private bool _immediatelyTriggerAnotherSave;
        private int _currentRequestAttemptNumber;

        private readonly LinkedList<string> _keysForDataLeftToSave = new LinkedList<string>();
        private readonly Dictionary<string, string> _currentDataToSave = new Dictionary<string, string>();
        private readonly Action _successCallback;
        private readonly Action _failureCallback;

        public SaveAttempt (Action successCallback = null, Action failureCallback = null)
        {
            _successCallback = successCallback;
            _failureCallback = failureCallback;
        }

        public AccountSaveState SaveState { get; private set; }

        /// <summary>
        /// Does nothing unless AccountSaveStateUtils.CanSave allows the current state. The order of
        /// the steps matters: the key list is rebuilt, then the first block is cut from it, and
        /// only then is the request sent.
        /// </summary>
        public void BeginSave()
        {
            if ( AccountSaveStateUtils.CanSave(SaveState) == false)
            {
                Debug.LogWarning (string.Format ("{0}.BeginSave(), can't save while in state = '{1}'", 
                                                 ToString(),
                                                 SaveState.ToString())
                );
                return;
            }

            SaveState = AccountSaveState.UpdateRequest_FirstBlock;
            GenerateKeysToUpdate();
            GenerateNextDataUpdate();
            SendUpdateRequest();
        }

        public void QueueResave()
        {
            _immediatelyTriggerAnotherSave = true;
        }

        #region Internal

        /// <summary>
        /// Rebuilds the full key list on every save: three fixed keys, then one star-count key for
        /// each level from 1 to LastOpenedLevel. With LastOpenedLevel at 25 that is 28 keys, sent
        /// as blocks of 10, 10 and 8. At 0 or below, only the three fixed keys are saved.
        /// </summary>
        private void GenerateKeysToUpdate()
        {
            _keysForDataLeftToSave.Clear();

            _keysForDataLeftToSave.AddLast ("Gems");
            _keysForDataLeftToSave.AddLast ("lastOpenedLevel");
            _keysForDataLeftToSave.AddLast ("remove_ads");

            for (int i = 1; i <= AccountManager.Instance.LastOpenedLevel; i++)
            {
                string starCountKeyForLevel = AccountManager.Instance.GetStarCountKeyByLevel (i);
                _keysForDataLeftToSave.AddLast (starCountKeyForLevel);
            }

        }

        /// <summary>
        /// Moves up to ten keys off the front of the list into the block. Each value is read with
        /// PlayerPrefs.GetInt and sent as its decimal string, so a key with no stored int goes up
        /// as "0". Resetting the attempt counter here gives each block its own retry budget.
        /// </summary>
        private void GenerateNextDataUpdate()
        {
            _currentDataToSave.Clear();

            for (int i = 0; i < MAXIMUM_KEYS_PER_SAVE_REQUEST; i++)
            {
                if (_keysForDataLeftToSave.Count > 0)
                {
                    string nextKeyToUpdate = _keysForDataLeftToSave.First.Value;
                    _keysForDataLeftToSave.RemoveFirst();

                    _currentDataToSave[nextKeyToUpdate] = PlayerPrefs.GetInt (nextKeyToUpdate).ToString();
                }
                else
                {
                    break;
                }
            }

            _currentRequestAttemptNumber = 0;
        }

        private void SendUpdateRequest()
        {
            var request = new UpdateUserDataRequest
            {
                Data = _currentDataToSave
            };

            // The call is asynchronous; the save continues in onBlockSaveSuccess or
            // onBlockSaveFailure.
            PlayFabClientAPI.UpdateUserData (request, onBlockSaveSuccess, onBlockSaveFailure);
        }

        /// <summary>
        /// While keys remain, cuts and sends the next block. After the last block it marks the save
        /// a success and sets IsDataMigrated. A queued resave takes priority over the success
        /// callback, which then runs only when that later save completes.
        /// </summary>
        private void onBlockSaveSuccess(UpdateUserDataResult updateUserDataResult)
        {
            if (_keysForDataLeftToSave.Count > 0)
            {
                SaveState = AccountSaveState.UpdateRequest_NextBlock;
                GenerateNextDataUpdate();
                SendUpdateRequest();
            }
            else
            {
                SaveState = AccountSaveState.Success;
                AccountManager.Instance.IsDataMigrated = true;

                if (_immediatelyTriggerAnotherSave)
                {
                    BeginSave();
                    _immediatelyTriggerAnotherSave = false;
                }
                else if (_successCallback != null)
                {
                    _successCallback();
                }
            }
        }

        /// <summary>
        /// Resends the same block unchanged while retries remain. When they run out, the save ends
        /// in Failure, any queued resave is dropped and the failure callback runs if set. Keys not
        /// yet sent stay in the list until the next BeginSave rebuilds it.
        /// </summary>
        private void onBlockSaveFailure (PlayFabError playFabError)
        {
            if (_currentRequestAttemptNumber < AccountManager.SaveAttempt.MAXIMUM_SAVE_REQUEST_ATTEMPTS)
            {
                SaveState = AccountSaveState.UpdateRequest_RetryLastBlock;
                Debug.LogWarning (string.Format ("<color=#FFFF00>{0}.onBlockSaveFailure(), Failed to update user's data and trying again, playFabError = '{1}', _currentRequestAttemptNumber = {2}</color>", 
                                                 ToString(), 
                                                 playFabError.ToString(),
                                                 _currentRequestAttemptNumber.ToString())
                );

                _currentRequestAttemptNumber++;
                SendUpdateRequest();
            }
            else
            {
                SaveState = AccountSaveState.Failure;
                Debug.LogWarning (string.Format ("<color=#FF0000>{0}.onBlockSaveFailure(), Failed to update user's data on final try, playFabError = '{1}', _currentRequestAttemptNumber = {2}</color>", 
                                                 ToString(), 
                                                 playFabError.ToString(),
                                    _currentRequestAttemptNumber.ToString())
                );

                _immediatelyTriggerAnotherSave = false;

                if (_failureCallback != null) _failureCallback();
            }
        }

        #endregion
    }
    #endregion

}
