/*
 * Scrolls the renderer's main texture offset every frame by speed hundredths of a UV unit per
 * second in the negative direction, and wraps each axis back to 0 when it reaches ±1.
 */
using UnityEngine;

public class GlobalTextureOffset : MonoBehaviour{
    [SerializeField] protected Vector2 speed;
    protected Vector2 init_speed;
    
    protected float offset_x;
    protected float offset_y;
    
    protected virtual void Start(){
        // Disabling stops Update, which would otherwise throw with no renderer.
        if( GetComponent<Renderer>() == null ){
            enabled = false;
        }
        init_speed = speed;
    }
    
    protected virtual void Update(){
        
        offset_x += Time.deltaTime * speed.x / 100 * -1;
        offset_y += Time.deltaTime * speed.y / 100 * -1;
        
        // With speed.x set to 50, the offset drops by 0.5 per second and resets to 0 after two
        // seconds.
        offset_x = ( offset_x >= 1 || offset_x <= -1 ) ? 0 : offset_x;
        offset_y = ( offset_y >= 1 || offset_y <= -1 ) ? 0 : offset_y;
        
        Vector2 _offset = this.offset_x * Vector2.right + this.offset_y * Vector2.up;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", _offset); 
    }
}
