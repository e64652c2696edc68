/*
 * Each frame, after the updates, keeps walls, color bumps and perfect stars active only while they
 * are within 45 units ahead of the ball along z, and deactivates those farther ahead. At start it
 * asks XRHandler to show a banner. The three public lists are only read here, and every listed
 * object's active state is set again each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectHider : Singleton<ObjectHider>
{
    /// <summary>
    /// Exactly 45 still counts as near, because the test below is strictly greater.
    /// </summary>
    const int minDistance = 45;
    int adsCounter = 0;

    public List<Wall> myWalles = new List<Wall>();
    public List<ColorBump> myColorBump = new List<ColorBump>();
    public List<PerfectStar> myPerfectStars = new List<PerfectStar>();

    public void Start()
    {
        XRHandler.ShowBanner();
    }

    public void ShowInterstitialAds()
    {
    }

    void LateUpdate()
    {
        for (int i = 0; i < myWalles.Count; i++)
        {
            // Ball at z 10 and wall at z 60 give 50, over 45, so the wall is hidden; objects
            // behind the ball get negative values and stay active.
            float dist = myWalles[i].transform.position.z - Ball.GetZ();
            if (dist > minDistance)
            {
                myWalles[i].gameObject.SetActive(false);
            }
            else
            {
                myWalles[i].gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < myColorBump.Count; i++)
        {
            float dist = myColorBump[i].transform.position.z - Ball.GetZ();
            if (dist > minDistance)
            {
                myColorBump[i].gameObject.SetActive(false);
            }
            else
            {
                myColorBump[i].gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < myPerfectStars.Count; i++)
        {
            float dist = myPerfectStars[i].transform.position.z - Ball.GetZ();
            if (dist > minDistance)
            {
                myPerfectStars[i].gameObject.SetActive(false);
            }
            else
            {
                myPerfectStars[i].gameObject.SetActive(true);
            }
        }
    }
}
