[System.Serializable]
public class MinMax
{
    public float min;
    public float max;
}
