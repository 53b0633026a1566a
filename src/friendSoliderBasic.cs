/*
 * Empty MonoBehaviour: declares no fields and no behaviour.
 */
using UnityEngine;

public class friendSoliderBasic : MonoBehaviour
{
}
