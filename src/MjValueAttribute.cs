/*
 * Attaches one tile value and a list of tiles to a GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class MjValueAttribute : MonoBehaviour {
    public MaJiang MjAttribute;
    public List<MaJiang> MjAttributeList;
}
