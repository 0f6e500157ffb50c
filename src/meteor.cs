using UnityEngine;

// The shot of boss and greyCannon: a box under another name, recoloured by bullets the same way.
public class meteor : box
{
}
