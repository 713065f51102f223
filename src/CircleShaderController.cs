/*
 * Animates a circular spotlight over UI. SetTarget measures a RawImage in canvas-local space,
 * sends its centre to the material's _Center and starts _Slider at the farthest canvas corner.
 * Update then eases _Slider down toward the target's half-diagonal. Instance holds the last
 * component whose Awake ran, and Setcircle picks a target from Target by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CircleShaderController : MonoBehaviour
{
    public RawImage[] Target;

    private Vector4 _center;

    private float _radius;

    private Material _material;

    private float _currentRadius;

    private float _shrinkTime = 0.1f;

    private Vector3[] _corners = new Vector3[4];

    public static CircleShaderController Instance;

    private float _shrinkVelocity;

    private void Awake()
    {
        Instance = this;
    }

    public void Setcircle(int i)
    {
        StartCoroutine(ISetcircle(i));
    }

    private IEnumerator ISetcircle(int i)
    {
        // Measuring waits 0.2 seconds, so i must still be a valid index into Target when the wait
        // ends.
        yield return new WaitForSeconds(0.2f);
        SetTarget(Target[i]);
    }

    private Vector2 WorldToCanvasPos(Canvas canvas, Vector3 world)
    {
        Vector2 result;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, world, canvas.GetComponent<Camera>(), out result);
        return result;
    }

    public void SetTarget( RawImage Target)
    {
        //唯一的一次计算全局Canvas中心点和Target边长
        Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        Target.rectTransform.GetWorldCorners(_corners);
        // This is half the distance between the bottom-left and top-right corners; a 100 by 100
        // target gives a radius of about 70.7.
        _radius = Vector2.Distance(WorldToCanvasPos(canvas, _corners[0]), WorldToCanvasPos(canvas, _corners[2])) / 2.0f;

        float x = _corners[0].x + (_corners[3].x - _corners[0].x) / 2;
        float y = _corners[0].y + (_corners[1].y - _corners[0].y) / 2;
        var world = new Vector3(x, y, 0);
        var localPos = WorldToCanvasPos(canvas, world);

        var center = new Vector4(localPos.x, localPos.y, 0, 0);

        _material = this.GetComponent<Image>().material;
        _material.SetVector("_Center", center);


        RectTransform rectTransform = (canvas.transform as RectTransform);//rawImage的第一级父节点必须时Canvas
        if (rectTransform != null)
        {
            rectTransform.GetWorldCorners(_corners);
            foreach (var c in _corners)
            {
                // _currentRadius is not reset first, so it keeps the larger of any earlier value
                // and the new farthest-corner distance, and the circle starts out covering the
                // whole canvas.
                _currentRadius = Mathf.Max(
                    Vector3.Distance(WorldToCanvasPos(canvas, c), localPos),
                    _currentRadius
                );
            }
        }

        _material.SetFloat("_Slider", _currentRadius);
    }

    void Update()
    {

        // Eases toward _radius with a 0.1 second smoothing time. Before any SetTarget both radii
        // are zero, so nothing changes and the unset _material is never used.
        var radius = Mathf.SmoothDamp(_currentRadius, _radius, ref _shrinkVelocity, _shrinkTime);
        if (!Mathf.Approximately(radius, _currentRadius))
        {
            _currentRadius = radius;
            _material.SetFloat("_Slider", _currentRadius);
        }
    }


}
