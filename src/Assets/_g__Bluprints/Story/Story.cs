/*
 * Serializable story entry: a Requirement plus nested lists of JLang.Data entries.
 */
using System.Collections.Generic;


[System.Serializable]
public class Story
{
    public Requirement requirement;
    public List<List<JLang.Data>> dials;
}
