/*
 * Builds a radio whose GUIAudioFilter panel is wired to a source, reverb, chorus and low-pass
 * filters and five labels. The high-pass and distortion filters are left unassigned so a test can
 * add them later. The tests expect handlers to write filters and labels, ResetFilters to restore
 * defaults, and ApplyFilters to copy values stored while a filter was missing onto the filter once
 * assigned.
 */
using Crosstales.Radio.Demo;
using UnityEngine;
using Xunit;

public class AudioFilterTests : SceneTest
{
    readonly GUIAudioFilter panel;

    public AudioFilterTests()
    {
        GameObject radio = Level.Create("Radio");
        panel = radio.AddComponent<GUIAudioFilter>();
        panel.Source = radio.AddComponent<AudioSource>();
        panel.ReverbFilter = radio.AddComponent<AudioReverbFilter>();
        panel.ChorusFilter = radio.AddComponent<AudioChorusFilter>();
        panel.LowPassFilter = radio.AddComponent<AudioLowPassFilter>();
        panel.Distortion = Label();
        panel.Lowpass = Label();
        panel.Highpass = Label();
        panel.Volume = Label();
        panel.Pitch = Label();
    }

    [Fact]
    public void AudioPanelSetsFiltersSourceAndLabels()
    {
        // One frame first lets Host.Frame give the panel its Start call, which Host.Call skips if
        // the panel has none.
        Host.Frame(0.1f);
        // Index 3 is expected to map to Room, the fourth value of AudioReverbPreset after Off,
        // Generic and PaddedCell.
        panel.ReverbFilterDropdownChanged(3);
        panel.ChorusFilterEnabled(false);
        panel.DistortionFilterChanged(0.333f);
        panel.VolumeChanged(0.5f);
        panel.LowPassFilterChanged(1234);
        Assert.Equal(AudioReverbPreset.Room, panel.ReverbFilter.reverbPreset);
        Assert.False(panel.ChorusFilter.enabled);
        Assert.Equal((0.5f, 1234f), (panel.Source.volume, panel.LowPassFilter.cutoffFrequency));
        // Labels are expected with two decimals for fractions (0.333 shows as "0.33") and as whole
        // numbers for cutoff frequencies.
        Assert.Equal(("0.33", "0.50", "1234"), (panel.Distortion.text, panel.Volume.text, panel.Lowpass.text));
        // The stored value keeps 0.333 unrounded; only its label is rounded.
        Assert.Equal(0.333f, panel.DistortionValue);

        panel.ResetFilters();
        Assert.Equal(AudioReverbPreset.Off, panel.ReverbFilter.reverbPreset);
        Assert.Equal((1f, 5000f), (panel.Source.volume, panel.LowPassFilter.cutoffFrequency));
        // After the reset, the labels should show 0.5 distortion, volume 1 and a 5000 cutoff.
        Assert.Equal(("0.50", "1.00", "5000"), (panel.Distortion.text, panel.Volume.text, panel.Lowpass.text));
    }

    [Fact]
    public void ApplyFiltersWritesStoredValuesOntoFiltersAssignedLater()
    {
        Host.Frame(0.1f);
        panel.DistortionFilterEnabled(true);
        // Both values are set while their filters are still unassigned, so the panel can only
        // store them.
        panel.HighPassFilterChanged(800);
        panel.HighPassFilter = panel.gameObject.AddComponent<AudioHighPassFilter>();
        panel.DistortionFilter = panel.gameObject.AddComponent<AudioDistortionFilter>();
        panel.DistortionFilter.enabled = false;
        // The new filter starts disabled with a 5000 cutoff, so passing depends on ApplyFilters
        // writing the stored true and 800.
        panel.ApplyFilters();
        Assert.True(panel.DistortionFilter.enabled);
        Assert.Equal(800, panel.HighPassFilter.cutoffFrequency);
    }
}
