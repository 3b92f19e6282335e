/*
 * Abstract base whose empty virtual methods form the input interface that PlayerInput calls;
 * subclasses override only the buttons they use, and any other press falls through to these
 * no-ops.
 */
using UnityEngine;

public abstract class BaseController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    public virtual void PressedPause()
    {
        
    }
    
    public virtual void PressedA()
    {
        
    }
    public virtual void UnpressedA()
    {
        
    }

    public virtual void PressedX()
    {
        
    }
    public virtual void PressedRB()
    {
        
    }
    public virtual void UnpressedRB()
    {
        
    }
    public virtual void PressedLB()
    {
        
    }
    public virtual void UnpressedLB()
    {
        
    }
    public virtual void PressedLT()
    {

    }
    public virtual void UnpressedLT()
    {

    }
    public virtual void PressedRT()
    {

    }
    public virtual void UnpressedRT()
    {

    }
    public virtual void PressedB()
    {

    }
    public virtual void UnpressedB()
    {

    }
    /// <summary>
    /// Receives the stick vector each frame, with the vertical axis already negated by PlayerInput.
    /// </summary>
    public virtual void GetCursor(Vector2 v)
    {
        
    }

  
}
