/*
 * Controls the loading bar: State shows or hides the canvas, and the slider only ever moves
 * forward.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingCanvas : MonoBehaviour
{
    private const float sliderSpeed = 0.5f;

    [SerializeField]
    private Slider progressSlider;

    private LoadingState state = LoadingState.Hide;

    private float maxSliderValue = 0f;

    public LoadingState State
    {
        get
        {
            return state;
        }
        set
        {
            // Only leaving Hide resets the bar to zero; switching between shown states keeps its
            // progress.
            if (state == LoadingState.Hide && value != LoadingState.Hide)
            {
                maxSliderValue = 0f;
                progressSlider.value = 0f;
            }
            state = value;
            gameObject.SetActive(state != LoadingState.Hide);
        }
    }

    public void ResetMaxSliderValue(float progress)
    {
        maxSliderValue = progress;
    }

    public void SetLoadingProgress(float progress)
    {
        maxSliderValue = Mathf.Max(maxSliderValue, progress);
        // A higher progress moves the slider at once, so Update only eases it at 0.5 per second
        // after ResetMaxSliderValue sets a target above it. For example, going from 0.2 to 0.7
        // takes one second.
        progressSlider.value = Mathf.Max(progressSlider.value, progress);
    }

    void Update()
    {
        if (progressSlider.value < maxSliderValue)
        {
            progressSlider.value = Mathf.Min(maxSliderValue, progressSlider.value + sliderSpeed * Time.deltaTime);
        }
    }
}
