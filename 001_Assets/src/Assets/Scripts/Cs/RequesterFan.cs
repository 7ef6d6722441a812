using System;

[Serializable]
public class RequesterFan : UnityEngine.MonoBehaviour
{
    public virtual void Main()
    { }
}
