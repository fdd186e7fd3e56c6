/*
 * Makes every material on the renderer pulse a color property between startColor and endColor.
 * OnEnable works out a per-frame step for each channel from duration and the target frame rate,
 * then sets the materials to endColor. Update holds for startHoverTime seconds' worth of frames,
 * then steps the color. It reverses when a channel passes a bound and holds again after each
 * bounce off startColor. OnDisable leaves the materials at startColor.
 */
using UnityEngine;

public class RendererBreathe : MonoBehaviour {
	private Renderer renderer;
	public Color startColor = new Color(0, 0, 0, 0); //开始的颜色
	public Color endColor = new Color(0, 0, 0, 0.5f); //结束的颜色
	public float duration = 5; //颜色渐变一次所用的秒数
	public float startHoverTime = 1.3f; //开始动态颜色渐变的时间间隔
	private string propertyName = "_TintColor"; //要处理的材质属性 法术是普遍所以这里直接写_TintColor
	
    //确定开始和颜色的变化规模
	private float deltaA = 0;//每帧颜色渐变的大小
    private float deltaR = 0;
    private float deltaG = 0;
    private float deltaB = 0;
		
    private bool isUpsideDown = false;//颜色渐变的方向，true表示向开始颜色变化
    private int nowHoverFrame = 0;//悬停帧计数器
	
    //启用  起始量的设置
	void OnEnable () {
        renderer = GetComponent<Renderer>();

        // For alpha 0 to 0.5 with a target of 60 and duration 5, the step is 0.5 / 60 / 5, about
        // 0.00167 per frame, so one sweep takes about 300 frames.
        deltaA = ((endColor.a - startColor.a) / Application.targetFrameRate) / duration;
        deltaR = ((endColor.r - startColor.r) / Application.targetFrameRate) / duration;
        deltaG = ((endColor.g - startColor.g) / Application.targetFrameRate) / duration;
        deltaB = ((endColor.b - startColor.b) / Application.targetFrameRate) / duration;
        isUpsideDown = true;

        // renderer.materials returns this renderer's own material instances, so the tint changes
        // on them and not on shared assets; the array is assigned back afterwards.
        Material[] materialArray = new Material[renderer.materials.Length];
        var index = 0;
        foreach (Material mat in renderer.materials) {
            materialArray[index] = mat;
            materialArray[index].SetColor(propertyName, endColor);
            index++;
        }

        renderer.materials = materialArray;

    }

    //禁用的时候把所有材质的颜色属性设置为开始颜色
	void OnDisable() {
        Material[] materialArray = new Material[renderer.materials.Length];
        var index = 0;
        foreach (Material mat in renderer.materials) {
            materialArray[index] = mat;
            materialArray[index].SetColor(propertyName, startColor);
            index++;
        }

        renderer.materials = materialArray;
	}
	
	void Update () {//判断是否达到确认悬停的时间，如果没有则返回表示悬停计数器加一
        // The counter starts at 0 and is reset at each bounce off startColor, so the color holds
        // there; 1.3 seconds at a target of 60 means 78 frames.
        if (nowHoverFrame < (startHoverTime * Application.targetFrameRate)) {
            nowHoverFrame++;
            return;
        }

        //下面两分支是颜色渐变的效果
        if (renderer.materials[0].GetColor(propertyName).a > endColor.a || renderer.materials[0].GetColor(propertyName).r > endColor.r || renderer.materials[0].GetColor(propertyName).g > endColor.g || renderer.materials[0].GetColor(propertyName).b > endColor.b) {
            isUpsideDown = true;
        }
        if (renderer.materials[0].GetColor(propertyName).a < startColor.a || renderer.materials[0].GetColor(propertyName).r < startColor.r || renderer.materials[0].GetColor(propertyName).g < startColor.g || renderer.materials[0].GetColor(propertyName).b < startColor.b) {
            isUpsideDown = false;
            nowHoverFrame = 0;
        }

		
		Material[] MatArray = new Material[renderer.materials.Length];
        int index = 0;

        foreach (Material mat in renderer.materials) //材料材质的传入
		{
        MatArray[index] = mat; //存储变化之后的材质
		Color tempColor = mat.GetColor(propertyName);
        int temp = 1;
        if( isUpsideDown ) temp = -1;
        tempColor = new Color(tempColor.r + deltaR * temp,
                              tempColor.g + deltaG * temp,
                              tempColor.b + deltaB * temp,
                              tempColor.a + deltaA * temp);//颜色随帧变化
        MatArray[index].SetColor(propertyName, tempColor);//将changecolor赋予材质

        //赋值
        index++;
        }

        renderer.materials = MatArray;
	}
	
}
