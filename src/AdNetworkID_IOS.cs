/*
 * Declares an empty class with no members; nothing in it runs.
 */
using UnityEngine;

public class AdNetworkID_IOS  {
    
}
