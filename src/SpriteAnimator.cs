/*
 * Holds sprite sheets and a current state index, with no methods.
 */
using UnityEngine;


public class SpriteAnimator : MonoBehaviour
{
    public Sprite[][] sheets;
    public int state = 0;
}
