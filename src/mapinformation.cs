/*
 * Holds a player Transform reference for this component.
 */
using UnityEngine;

public class mapinformation : MonoBehaviour
{
    public Transform playertransform;

    private void judgementforoperatebutton()
    {
    }
}
