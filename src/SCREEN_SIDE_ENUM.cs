/*
 * Names the four screen sides: left, right, top and down.
 */
using UnityEngine;

public enum SCREEN_SIDE_ENUM {left, right, top, down};
