/*
 * Stores a list of integer IDs on a GameObject for other components to read.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlternativeCorrectID : MonoBehaviour
{
   public List<int>AlternativeCorrectIDs = new List<int>();
}
