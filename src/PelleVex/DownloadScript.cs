/*
 * Declares an empty MonoBehaviour in the PelleVex namespace, with no fields or methods.
 */
using UnityEngine;

namespace PelleVex
{
    public class DownloadScript : MonoBehaviour
    {
    }
}
