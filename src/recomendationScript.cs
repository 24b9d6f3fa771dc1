/*
 * Attaches an empty per-frame Update to its object and does nothing else.
 */
using UnityEngine;
using UnityEngine.UI;

public class recomendationScript : MonoBehaviour
{


   void Update()
   {
   }
}
