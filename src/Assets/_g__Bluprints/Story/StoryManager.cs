/*
 * Scene component exposing its inspector-assigned Story list through a static instance set in
 * Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryManager : MonoBehaviour
{
    public static StoryManager ins;
    public List<Story> stories;

    private void Awake()
    {
        ins = this;
    }
}
