/*
 * Animates a UISlider through the segment lengths in value_list. Refresh sets the start value and
 * arms the animation, OnUpdate advances it when called, and Clear disarms it after the last
 * segment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISliderMonoHandler : MonoBehaviour
{
    private bool enable_update;
    private float time_update;
    private int update_time = 1;
    private int update_times_count;

    private float step;

    public List<float> value_list = new List<float>();

    /// <summary>
    /// Needs at least one entry, and a single entry only positions the slider. update_time starts
    /// at 1 because index 0 holds the start value, not a segment.
    /// </summary>
    public void Refresh()
    {
        gameObject.GetComponent<UISlider>().value = value_list[0];
        if (value_list.Count < 2){
            return;
        }

        update_times_count = value_list.Count - 1;
        enable_update = true;
        time_update = 0;
        update_time = 1;
        step = 0;
    }

    void OnUpdate()
    {
        if (enable_update){
            time_update += Time.deltaTime;
            // Each time 0.1 seconds have built up, 0.1 is added to both the slider and step, and
            // the timer resets to zero, discarding any overshoot.
            if (time_update >= 0.1){
                gameObject.GetComponent<UISlider>().value += 0.1f;
                step += 0.1f;
                // Example: for {0.5, 0.3}, about three ticks bring step to 0.3. update_time 1
                // equals update_times_count 1, so Clear stops it.
                if (step >= value_list[update_time]){
                    if (gameObject.GetComponent<UISlider>().value >= 1){
                        gameObject.GetComponent<UISlider>().value = 0.0f;
                    }

                    if (update_time >= update_times_count){                        
                        Clear();
                        return;
                    }
                    update_time++;
                    step = 0;
                }
                
                time_update = 0.0f;
            }
        }
    }

    private void Clear()
    {
        enable_update = false;
        time_update = 0;
        update_times_count = 0;
        update_time = 1;
        step = 0;
    }
}
