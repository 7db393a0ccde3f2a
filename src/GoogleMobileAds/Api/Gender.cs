/*
 * Three gender values, one of them Unknown.
 */
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
