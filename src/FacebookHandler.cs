using UnityEngine;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class FacebookHandler : MonoBehaviour
{
    public static FacebookHandler instance;
    private void Awake()
    {
        Debug.Log("Fb Awake Called");
 
        // Only the first instance is stored in the static field; later ones are not referenced by
        // it.
        if (instance == null)
        {
            instance = this;
        }

        // Initialize the Facebook SDK
        if (FB.IsInitialized)
        {
            Debug.Log("Fb activate will be called after in if..");
            // ActivateApp needs an initialized SDK, so it is called either here or from the Init
            // callback.
            FB.ActivateApp();
            Debug.Log("Fb activated after in if..");
        }
        else
        {
            Debug.Log("In Else");
            // Initialize the Facebook SDK
            FB.Init(delegate ()
            {
                Debug.Log("Fb activate will be called after in else..");
                // Runs only after Init completes.
                FB.ActivateApp();
                Debug.Log("Fb activated in else..");
            }, null);
        }
    }


    public void LogPlayerPurchasedLifeEvent()
    {
        FB.LogAppEvent("PlayerPurchasedLife");
    }

    public void LogPlayerVisitedPlanesShopEvent()
    {
        FB.LogAppEvent("PlayerVisitedPlanesShop");
    }

    // Logs the country where the player died
    public void LogCountryInWhichPlayerDiedEvent(string country, int tripCount)
    {

        // Country and trip count are sent as parameters of a single event so they stay paired.
        var countryParams = new Dictionary<string, object>();
        countryParams["Country"] = country;
        countryParams["TripCount"] = tripCount;

        // A null value to sum means only the parameters are sent with the event.
        FB.LogAppEvent("CountryInWhichPlayerDied", null, countryParams);
    }


    // Logs the total distance covered in a game by the player
    public void LogDistanceCoveredInGameEvent(int distanceUnits)
    {
        var distanceParams = new Dictionary<string, object>
        {
            {"DistanceUnits", distanceUnits }
        };

        FB.LogAppEvent("DistanceCoveredInGame", null, distanceParams);
    }

    // Logs the score
    public void ScoreOnGameOver(int score)
    {
        var ScoreParams = new Dictionary<string, object>
        {
            {"Score", score }
        };

        FB.LogAppEvent("Score", null, ScoreParams);
    }


    // To manage Facebook's Analytics SDK in case of unity pause
    void OnApplicationPause(bool pauseStatus)
    {
        // Check the pauseStatus to see if we are in the foreground
        // or background
        if (!pauseStatus)
        {
            //app resume
            if (FB.IsInitialized)
            {
                // Each resume counts as a new activation; going to background logs nothing.
                FB.ActivateApp();
            }
            else
            {
                //Handle FB.Init
                FB.Init(() =>
                {
                    // Activation waits for Init to finish when resuming before the SDK is ready.
                    FB.ActivateApp();
                });
            }
        }


    }

}
