/*
 * Static client for the game's web API, holding the current session and login state for the whole
 * process. Public methods build [Serializable] request objects and send them through Get or Post.
 * They either return the parsed response or throw an Exception whose message is the server body, a
 * status code or a fixed text. LogIn, LogOut and RemoveAccount change session, loggedIn and the
 * saved credentials, and raise LoggedIn or LoggedOut.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;
using Server.Helpers;
using Server.Responses;
using Server.Types;
using Server.Requests;
using Types;

namespace Server
{
    public static class ApiClient
    {
        private static readonly string ApiUrl = "https://api.game.example/api/v1/";
        /// <summary>
        /// LogIn, LogOut and RemoveAccount keep this in step with session; other code reads it
        /// directly.
        /// </summary>
        public static bool loggedIn;

        /// <summary>
        /// Its Id is the default Authorization value for every request. It is null before login and
        /// after logout or removal.
        /// </summary>
        public static Session session;

        /// <summary>
        /// These are static events, so subscribers must unsubscribe themselves or they stay
        /// referenced.
        /// </summary>
        public static event EventHandler LoggedIn, LoggedOut;

        public static async Task<FullUser> GetUserWithId(string id)
        {
            using var request = await Get($"users/id/{id}");

            if (request.result != UnityWebRequest.Result.Success)
            {
                // Any failure, including HTTP error codes and timeouts, yields null instead of an
                // exception.
                return null;
            }

            var user = JsonUtility.FromJson<FullUser>(request.downloadHandler.text);

            return user;
        }

        public static async Task Register(string username, string email, string password)
        {
            // The request carries only the uppercase hex SHA-512 of the password.
            var passwordHash = EncryptionHelper.HashString(password);
            var registrationRequest = new RegistrationRequest { Username = username, Email = email, PasswordSha512 = passwordHash };
            using var request = await Post("account/register", registrationRequest);

            if (request.result == UnityWebRequest.Result.Success)
            {
                return;
            }

            string error;
            try
            {
                // The server body becomes the exception message; the fallback text applies only if
                // reading the body throws.
                error = request.downloadHandler.text;
            }
            catch (Exception)
            {
                error = "An error has occurred.";
            }
            throw new Exception(error);
        }

        public static async Task LogIn(string email, string password, bool hashPassword = true)
        {
            // Pass false with a value that is already a hash, such as the one saved under the
            // password key, so it is not hashed twice.
            var passwordHash = hashPassword ? EncryptionHelper.HashString(password) : password;
            var loginRequest = new LoginRequest { Email = email, PasswordSha512 = passwordHash };
            using var request = await Post("account/logIn", loginRequest);

            if (request.result == UnityWebRequest.Result.Success)
            {
                // session is set before the skin and statistics uploads so that those requests
                // carry its Id.
                session = JsonUtility.FromJson<Session>(request.downloadHandler.text);
                await SetSelectedSkin(PlayerPrefs.GetInt("equippedSkin"));
                await SetStatistics();

                PlayerPrefs.SetString("email", email);
                // The hash is stored, not the plain password, which lets a later LogIn run with
                // hashPassword false.
                PlayerPrefs.SetString("password", passwordHash);
                // Handlers run before loggedIn turns true, so they still see it as false.
                LoggedIn?.Invoke(typeof(ApiClient), EventArgs.Empty);
                loggedIn = true;
                return;
            }

            string error;
            try
            {
                error = request.downloadHandler.text;
            }
            catch (Exception)
            {
                error = "An error has occurred.";
            }
            throw new Exception(error);
        }

        public static async Task LogOut()
        {
            (await Post("account/logOut")).Dispose();

            // Local state is cleared whatever the server answered, because the logout response is
            // disposed unread.
            PlayerPrefs.DeleteKey("password");
            PlayerPrefs.DeleteKey("email");

            session = null;
            loggedIn = false;

            LoggedOut?.Invoke(typeof(ApiClient), EventArgs.Empty);
        }

        public static async Task SendPasswordSession(string email)
        {
            var request = new SendPasswordSessionRequest
            {
                Email = email
            };

            using var webResponse = await Post("account/sendPasswordSession", request);

            if (webResponse.result == UnityWebRequest.Result.Success)
            {
                return;
            }

            // The message is only the numeric HTTP status, e.g. "404".
            throw new Exception(webResponse.responseCode.ToString());
        }

        public static async Task SendEmailSession()
        {
            using var webResponse = await Post("account/sendEmailSession");

            if (webResponse.result == UnityWebRequest.Result.Success)
            {
                return;
            }

            throw new Exception(webResponse.responseCode.ToString());
        }

        public static async Task SendRemovalSession()
        {
            using var webResponse = await Post("account/sendRemovalSession");

            if (webResponse.result == UnityWebRequest.Result.Success)
            {
                return;
            }

            throw new Exception(webResponse.responseCode.ToString());
        }

        public static async Task RemoveAccount(string removalCode)
        {
            // The removal code goes in the Authorization header in place of the session Id.
            using var webResponse = await Post("account/remove", null, removalCode);

            if (webResponse.result == UnityWebRequest.Result.Success)
            {
                session = null;
                loggedIn = false;
                PlayerPrefs.DeleteKey("email");
                PlayerPrefs.DeleteKey("password");
                // Raises LoggedOut with null arguments, whereas LogOut passes EventArgs.Empty.
                LoggedOut?.Invoke(typeof(ApiClient), null);
                return;
            }

            throw new Exception(webResponse.responseCode.ToString());
        }

        public static async Task SetEmail(string emailCode, string newEmail)
        {
            var request = new SetEmailRequest
            {
                NewEmail = newEmail
            };

            // The email code replaces the session Id as the Authorization value, and a 403 is
            // reported as a rejected code.
            using var webResponse = await Post("account/setEmail", request, emailCode);

            if (webResponse.result == UnityWebRequest.Result.Success)
            {
                return;
            }

            string error;
            try
            {
                error = webResponse.responseCode == 403 ? "Invalid Email Code." : webResponse.downloadHandler.text;
            }
            catch (Exception)
            {
                // If reading the body fails, this throw exits with the generic text instead.
                throw new Exception("An error has occurred.");
            }
            throw new Exception(error);
        }

        public static async Task SetPassword(string passwordCode, string newPassword)
        {
            var request = new SetPasswordRequest
            {
                NewPasswordSha512 = EncryptionHelper.HashString(newPassword)
            };

            // Same scheme as SetEmail: the password code authorizes the request, and the new
            // password is sent only as its SHA-512 hex.
            using var webResponse = await Post("account/setPassword", request, passwordCode);

            if (webResponse.result == UnityWebRequest.Result.Success)
            {
                return;
            }

            string error;
            try
            {
                error = webResponse.responseCode == 403 ? "Invalid Password Code." : webResponse.downloadHandler.text;
            }
            catch (Exception)
            {
                throw new Exception("An error has occurred.");
            }
            throw new Exception(error);
        }

        public static async Task SetSelectedSkin(int skin)
        {
            // The response is disposed without its result being checked, so this neither reports
            // nor throws.
            var request = new SetSkinRequest
            {
                SelectedSkin = skin
            };
            (await Post("skins/set", request)).Dispose();
        }

        public static async Task SetUsername(string newUsername)
        {
            var request = new SetUsernameRequest
            {
                NewUsername = newUsername
            };

            using var webResponse = await Post("account/setUsername", request);

            if (webResponse.result == UnityWebRequest.Result.Success)
            {
                return;
            }

            string error;
            try
            {
                error = webResponse.downloadHandler.text;
            }
            catch (Exception)
            {
                throw new Exception("An error has occurred.");
            }
            throw new Exception(error);
        }

        public static async Task SetStatistics()
        {
            // Totals come from PlayerPrefs; when a key is absent, TotalStartups defaults to 1 and
            // the others to 0.
            var stats = new global::Types.Statistics()
            {
                TotalPlayTime = PlayerPrefs.GetFloat("playTime", 0),
                TotalStartups = PlayerPrefs.GetInt("starts", 1),
                TotalJumps = PlayerPrefs.GetInt("totalJumps", 0),
                TotalDeaths = PlayerPrefs.GetInt("deaths", 0),
                TotalMoney = PlayerPrefs.GetInt("totalMoney", 0)
            };
            (await Post("statistics/set", stats)).Dispose();
        }

        public static async Task<LeaderboardWrapper> GetLeaderboard(string query)
        {
            // query is appended as is, so it must begin with "?", as in LeaderboardUI.
            using var webRequest = await Get($"leaderboard{query}");

            if (webRequest.result != UnityWebRequest.Result.Success)
            {
                // Unlike GetUserWithId, a failure here throws with UnityWebRequest's error text.
                throw new Exception(webRequest.error);
            }

            LeaderboardWrapper wrapper = JsonUtility.FromJson<LeaderboardWrapper>(webRequest.downloadHandler.text);

            return wrapper;
        }

        public static async Task CreateLeaderboardEntry(int score, float time)
        {
            // As with the skin and statistics uploads, the response is disposed without a check.
            var request = new CreateLeaderboardEntryRequest
            {
                Score = score,
                Time = time,
            };

            (await Post("leaderboard/create", request)).Dispose();
        }

        private static async Task<UnityWebRequest> Get(string path)
        {
            // The header is added only when a session exists, so calls made before login carry no
            // Authorization.
            var request = UnityWebRequest.Get(ApiUrl + path);

            if (session != null)
            {
                request.SetRequestHeader("Authorization", session.Id);
            }
            request.downloadHandler = new DownloadHandlerBuffer();
            // Timeout is in seconds; a slower request ends with a non-Success result.
            request.timeout = 5;

            // The operation is not awaited directly; the loop yields until isDone, keeping the
            // caller's thread free.
            request.SendWebRequest();

            while (!request.isDone)
            {
                await Task.Yield();
            }

            // The caller must dispose the returned request, as the public methods do with using or
            // Dispose.
            return request;
        }

        private static async Task<UnityWebRequest> Post(string path, object body = null, string sessionId = null)
        {
            const string method = "POST";
            var request = new UnityWebRequest(ApiUrl + path, method);

            // The JSON content type is set even when there is no body.
            request.SetRequestHeader("Content-Type", "application/json");

            if (sessionId == null)
            {
                // An explicit sessionId, such as a removal or email code, takes precedence over
                // session.Id.
                sessionId = session?.Id;
            }

            if (sessionId != null)
            {
                request.SetRequestHeader("Authorization", sessionId);
            }

            if (body != null)
            {
                // JsonUtility serializes the public fields of [Serializable] classes, which is why
                // the request types use fields.
                byte[] bodyRaw = Encoding.UTF8.GetBytes(JsonUtility.ToJson(body));
                request.uploadHandler = new UploadHandlerRaw(bodyRaw);
            }

            request.downloadHandler = new DownloadHandlerBuffer();
            request.timeout = 5;

            request.SendWebRequest();

            while (!request.isDone)
            {
                await Task.Yield();
            }

            return request;
        }
    }
}
