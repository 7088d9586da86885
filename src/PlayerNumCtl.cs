using UnityEngine;

public class PlayerNumCtl : MonoBehaviour {

    // 显示数量的text3Dmesh
    public TextMesh _TextMesh;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// 设置text中的数字
    /// </summary>
    /// <param name="num"> 飞机的数量</param>
    public void SetNum(int num)
    {
        if (_TextMesh != null)
        {
            _TextMesh.text = num.ToString();
        }
    }

    /// <summary>
    /// 设置文本的世界坐标
    /// </summary>
    /// <param name="pos"></param>
    public void SetWorldPos(Vector3 pos)
    {
        // Only x and y come from pos. The current z is kept so the text's depth does not change.
        pos.z = transform.position.z;
        transform.position = pos;
    }

    /// <summary>
    /// 设置文本的缩放
    /// </summary>
    /// <param name="scale"></param>
    public void SetScale(float scale)
    {
        // The same factor is applied on all three axes, so the scale stays uniform.
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
