// Stand-in for the bike kit's input hub and keyboard controls (not the kit): the ride's state as
// fields, with no physics.
using UnityEngine;

public class controlHub : MonoBehaviour
{
    public float Vertical, Horizontal, bikeSpeed;
    public bool rearBrakeOn, reverse, crashed, inStunt;
}

public class keyboardControls : MonoBehaviour
{
}
