/*
 * Animates a slider: Update moves its value toward ThisValue by 0.04 per frame, clamping at the
 * target, then raises AddValue by the same step until BufferValue and stops. For example, going
 * from 0.5 to 0.6 takes three frames (0.54, 0.58, then 0.62 clamped). Init starts the run and
 * needs Awake to have found the UISlider first.
 */
using UnityEngine;

public class SliderValueAndAddValue : MonoBehaviour
{
	UISlider ValueSlider;
	bool StartChangValue;
	float ThisValue;
	float AddValue;
	float BufferValue;
	float Speed = 0.04f;
	public UILabel SliderLabel;

	void Awake ()
	{
		StartChangValue = false;
		ValueSlider = this.gameObject.GetComponent<UISlider>();

	}

	// Update is called once per frame
	void Update ()
	{
		if(StartChangValue)
		{
			if(ValueSlider.value < ThisValue)
			{
				ValueSlider.value += Speed;
				if(ValueSlider.value > ThisValue)
				{
					ValueSlider.value = ThisValue;
				}
			}
			else if(ValueSlider.value > ThisValue)
			{
				ValueSlider.value -= Speed;
				if(ValueSlider.value < ThisValue)
				{
					ValueSlider.value = ThisValue;
				}
			}
			else if(AddValue < BufferValue)
			{
				AddValue += Speed;
				ValueSlider.AddValue(AddValue);

			}
			else if(AddValue >= BufferValue)
			{
				AddValue = BufferValue;
				ValueSlider.AddValue(AddValue);
											
				StartChangValue = false;
			}
		}
	}



	public void Init(float SliderValue, float BufferValue, UILabel SliderLabel)
	{
		AddValue = 0;
		this.BufferValue = BufferValue;
		ThisValue = SliderValue;
		ValueSlider.AddValue(0);
		this.SliderLabel = SliderLabel;
		StartChangValue = true;
	}


}
