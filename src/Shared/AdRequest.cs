/*
 * Asks a remote endpoint for the latest game version and ad settings and applies them to
 * ScreenManager. RequestAd starts an asynchronous HttpWebRequest using the shared user agent.
 * AfterRequestVersion then parses the '#'-separated reply on the callback and may create the
 * banner through ScreenManager's AdManager on the UI thread. Adimage falls back to
 * screenManager.blank when no texture has been loaded.
 */
using System;
using System.Net;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
 

using System.IO;

namespace Shared
{
    public class AdRequest : StaticThing
    {
        #region User Agent Credentials
		/// <summary>
		/// Static, so the agent passed to the most recently constructed AdRequest is the one sent.
		/// </summary>
		public static string UserAgent = string.Empty;
        #endregion

        #region Variable Declaration Section

        public static bool IsResponseCome = false;
        private HttpWebRequest request;
        private WebResponse response;
        private ScreenManager screenManager;
        private int[] image_to_cut;
        private string[] game_ids;
        private Rectangle ad_source;

        private string Url;
        private static string resultString;
        private Texture2D adImage;
        private readonly String image_sheet_url = "http://www.studio-site.example/Banner/promotional_banners.jpg";
        private bool is_image_downloaded;

        public String CLickURL 
        {
            get
            {
                return clickURL;
            }
        }
        public Texture2D Adimage 
        {
            get 
            {
                if (adImage != null)
                {
                    return adImage;
                }
                else
                {
                    return screenManager.blank;
                }
            }
        }
        public Rectangle Ad_source 
        {
            get 
            {
                return ad_source;
            }
            set 
            {
                ad_source = value;
            }
        }
        
       int adnumber;
        private String clickURL = "";
        #endregion
        /// <summary>
        /// adImage starts as the blank texture, so Adimage has something to draw before any
        /// download.
        /// </summary>
        public AdRequest(ScreenManager _screenManager,String _userAgent)
        {
            screenManager = _screenManager;

            IsResponseCome = false;

            UserAgent = _userAgent;

            is_image_downloaded = false;

            adImage = screenManager.blank;
        }
        /// <summary>
        /// Set only after a non-empty reply has been fully parsed; a failed or empty response
        /// leaves it false, so RequestAd can send the request again.
        /// </summary>
        private bool CheckForVersion=false;
        public void RequestAd()
        {
            try
            {
                if (!CheckForVersion)
                {
                    Url = "http://www.studio-site.example/CheckNewVersionAndroid.aspx?game=" + ScreenManager.Game_Name + "&level=";
                    
                    request = WebRequest.Create(Url) as HttpWebRequest;
                    request.UserAgent = UserAgent;
                    // The response is handled on an async callback, not on the caller's thread;
                    // errors while starting the request are swallowed.
                    request.BeginGetResponse(AfterRequestVersion, null);
                }
            }
            catch
            {

            }    
        }
        private void AfterRequestVersion(IAsyncResult result)
        {
            try
            {
                response = request.EndGetResponse(result);

                using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream()))
                {
                    resultString = reader.ReadToEnd();
                    if (resultString != null && resultString != "")
                    {
                        // Fields in order are the latest version, the ad priority, the banner
                        // refresh count and the banner switch. For example, "5#2#3#0" with
                        // GameVersion 4 sets isNewVersionAvailable, picks Unity, sets the refresh
                        // count to 3 and creates the banner because 0 is not -1. Missing trailing
                        // fields leave their settings unchanged.
                        String[] _result = resultString.Split(new char[] { '#' }, StringSplitOptions.None);

                        clickURL = "";
                        // Convert.ToInt32 throws on a non-numeric field. The catch below swallows
                        // it, keeping settings already applied from earlier fields and leaving
                        // CheckForVersion false.
                        if (_result.Length > 0 && Convert.ToInt32(_result[0]) > ScreenManager.GameVersion)
                        {
                            ScreenManager.isNewVersionAvailable = true;
                        }
                        if (_result.Length > 1)
                        {
                            // Only 2 selects Unity; any other number selects Google.
                            if (Convert.ToInt32(_result[1]) == 2)
                            {
                                screenManager.adPriority = ScreenManager.AdPriority.Unity;
                            }
                            else
                            {
                                screenManager.adPriority = ScreenManager.AdPriority.Google;
                            }
                        }
                        if (_result.Length > 2)
                        {
                            screenManager.banner_ad_refresh_count = Convert.ToInt32(_result[2]); 
                        }
                        if (_result.Length > 3)
                        {
                            if (Convert.ToInt32(_result[3]) != -1)
                            {
                                // Banner creation touches Android views, so it is posted to the UI
                                // thread from this network callback.
                                Activity1._instance.RunOnUiThread(() =>
                                {
                                    screenManager._ads.CreateBannerAd();
                                });
                            }
                        }
                        CheckForVersion = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                
            }
            finally
            {
                // Closes the response on every path, including parse failures.
                if (response != null)
                {
                    response.Close();
                }
            }
        }
        /// <summary>
        /// Cancelled or failed downloads and decode errors leave the previous texture in place.
        /// </summary>
        private void OnWebClientOpenReadCompleted(object sender, OpenReadCompletedEventArgs args)
        {
            try
            {
                if (!args.Cancelled && args.Error == null)
                {
                    adImage = Texture2D.FromStream(screenManager.GraphicsDevice, args.Result);
                }
            }
            catch
            { 

            }
        }
    }
}
