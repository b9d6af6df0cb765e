/*
 * Seven languages with explicit integer values running from zero to six.
 */
using UnityEngine;

public enum LangType
{
    English = 0,
    German = 1,
    French = 2,
    Spanish = 3,
    Portuguese = 4,
    Italian = 5,
    Russian = 6,
}
