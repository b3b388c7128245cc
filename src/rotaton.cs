using UnityEngine;

//加载界面“符”字旋转
public class rotaton : MonoBehaviour {
    /// <summary>
    /// In degrees per second; multiplied by deltaTime, this gives the same spin rate at any frame
    /// rate.
    /// </summary>
    private float speed = 100f;
    // Start is called before the first frame update
    void Start(){
        
    }

    // Update is called once per frame
    void Update(){
        //绕着Z轴负方向旋转，2D中为顺时针旋转
        this.transform.Rotate(Vector3.back * speed * Time.deltaTime);
    }
}
