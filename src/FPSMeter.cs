/*
 * Shows a frames-per-second count in a text label, refreshed about every half second by a
 * coroutine that runs for as long as the component does.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class FPSMeter : BaseMonoBehaviour
{
	public TextMeshProUGUI countLbl;

	private float frequency = 0.5F;

    void Awake()
    {
    }

	void Start()
	{
		StartCoroutine(FPS());
	}

	private IEnumerator FPS()
	{
	    while (true)
	    {
	        int lastFrameCount = Time.frameCount;
	        float lastTime = Time.realtimeSinceStartup;
	        yield return new WaitForSeconds(frequency);
	        float timeSpan = Time.realtimeSinceStartup - lastTime;
	        int frameCount = Time.frameCount - lastFrameCount;

	        // Frames divided by real elapsed seconds; for example, 30 frames in 0.5 s shows 60.
	        countLbl.text = Mathf.RoundToInt(frameCount/timeSpan).ToString();
	    }
	}
}
