/*
 * Lets the user pick a count from 1 up to a maximum, kept in step with a slider whose value is
 * (count - 1) / (max - 1). The chosen count and a caller object go to a submit callback, and then
 * the windows close. Init must run first to set the range, the object and the callback. The add
 * button, the reduce button and the slider all write the same current count.
 */
using UnityEngine;

public class ItemUseMoreUI : MonoBehaviour
{
    private const int _MinCount = 1;
    public UISlider ScrollBar;
    public UILabel LabelCount;

    private int _MaxCount = 1;
    private OnSubmit _OnSubmit;

    private int _CurrCount = 0;

    public delegate void OnSubmit(object obj1, object obj2);
    private object _Obj = null;

    void Start()
    {
    }

    void Update()
    {

    }

    public void Init(int defautCount, int maxCount, object obj, OnSubmit submit)
    {
        if (defautCount < _MinCount)
        {
            defautCount = _MinCount;
        }
        if (maxCount < _MinCount)
        {
            return;
        }

        _Obj = obj;
        _MaxCount = maxCount;

        // defautCount is raised to at least 1 but is not limited to maxCount here.
        _CurrCount = defautCount;

        // Example: max 5 and count 3 give 2 / 4 = 0.5. With max 1 the slider stays at 0, which
        // avoids dividing by zero.
        ScrollBar.value = _MaxCount > 1 ? (float)(_CurrCount - 1) / (float)(_MaxCount - 1) : 0f;

        _OnSubmit = submit;
    }

    public void OnClickAdd()
    {
        ++_CurrCount;
        if (_CurrCount > _MaxCount)
        {
            _CurrCount = _MaxCount;
        }

        ScrollBar.value = _MaxCount > 1 ? (float)(_CurrCount - 1) / (float)(_MaxCount - 1) : 0f;
    }

    public void OnClickReduce()
    {
        --_CurrCount;
        if (_CurrCount < _MinCount)
        {
            _CurrCount = _MinCount;
        }

        ScrollBar.value = _MaxCount > 1 ? (float)(_CurrCount - 1) / (float)(_MaxCount - 1) : 0f;
    }

    public void OnClickSubmit()
    {
        if (_OnSubmit!=null)
        {
            // The count is passed first, boxed as an object, and the stored object second.
            _OnSubmit(_CurrCount, _Obj);
        }

        OnClickClose();
    }

    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindows(null);
    }

    void SetLabelCount(string text)
    {
        LabelCount.text = text;
    }

    public void OnChangeBar()
    {
		if(ScrollBar == null) {
			return;
		}
        // Reverses the mapping used in Init. With value 0.5 and max 5 this gives floor(0.5 * 4) +
        // 1 = 3, and value 1 gives max.
        _CurrCount = Mathf.FloorToInt(ScrollBar.value * (_MaxCount - 1)) + 1;
        this.SetLabelCount(_CurrCount.ToString());
    }

}
