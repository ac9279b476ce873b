/*
 * Drives an AudioSource and a set of Unity audio filters from UI controls. Each handler sends its
 * value to the filter or source when one is assigned, and always records it in a matching public
 * field. ApplyFilters replays those recorded fields through the same handlers. ResetFilters pushes
 * fixed defaults through them, which also refreshes the label texts. Start must run before any
 * reverb handler, since it fills the preset list they index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Crosstales.Radio.Demo
{
   /// <summary>Simple audio filter demo.</summary>
   public class GUIAudioFilter : MonoBehaviour
   {
      #region Variables

      public AudioSource Source;
      public AudioReverbFilter ReverbFilter;
      public AudioChorusFilter ChorusFilter;
      public AudioEchoFilter EchoFilter;
      public AudioDistortionFilter DistortionFilter;
      public AudioLowPassFilter LowPassFilter;
      public AudioHighPassFilter HighPassFilter;

      public Text Distortion;
      public Text Lowpass;
      public Text Highpass;
      public Text Volume;
      public Text Pitch;

      /// <summary>
      /// These hidden fields hold the last value given to each handler, and ApplyFilters reads them
      /// back.
      /// </summary>
      [HideInInspector]
      public bool ChorusEnabled;
      [HideInInspector]
      public bool EchoEnabled;
      [HideInInspector]
      public bool DistortionEnabled;
      [HideInInspector]
      public bool LowpassEnabled;
      [HideInInspector]
      public bool HighpassEnabled;

      [HideInInspector]
      public float PitchValue = 1f;
      [HideInInspector]
      public float VolumeValue = 1f;
      [HideInInspector]
      public float DistortionValue = .5f;
      [HideInInspector]
      public float LowpassValue = 5000f;
      [HideInInspector]
      public float HighpassValue = 5000f;
      [HideInInspector]
      public AudioReverbPreset ReverbPreset;


      /// <summary>
      /// Holds every AudioReverbPreset in enum declaration order, so a dropdown index maps to the
      /// preset at the same position.
      /// </summary>
      private List<AudioReverbPreset> reverbPresets = new List<AudioReverbPreset>();

      #endregion


      #region MonoBehaviour methods

      private void Start()
      {
         //Fill the list with all possible reverb presets
         foreach (AudioReverbPreset preset in System.Enum.GetValues(typeof(AudioReverbPreset)))
         {
            reverbPresets.Add(preset);
         }

         // Starts from the first enum value, and ResetFilters returns to that same entry.
         ReverbPreset = reverbPresets[0];
      }

      #endregion


      #region Public methods

      /// <summary>
      /// Resets through the handlers rather than the fields, so filters, fields and labels change
      /// together. The numbers match the field initializers: pitch and volume 1, distortion 0.5 and
      /// both cutoffs 5000.
      /// </summary>
      public void ResetFilters()
      {
         if (ReverbFilter != null)
         {
            ReverbFilter.reverbPreset = reverbPresets[0];
         }
         ReverbPreset = reverbPresets[0];

         PitchChanged(1f);
         VolumeChanged(1f);

         ChorusFilterEnabled(false);

         EchoFilterEnabled(false);

         DistortionFilterEnabled(false);
         DistortionFilterChanged(.5f);

         LowPassFilterEnabled(false);
         LowPassFilterChanged(5000f);

         HighPassFilterEnabled(false);
         HighPassFilterChanged(5000f);
      }

      /// <summary>
      /// Sends each stored value back through its handler, which reapplies it to any assigned
      /// filter and refreshes the label.
      /// </summary>
      public void ApplyFilters()
      {
         if (ReverbFilter != null)
         {
            ReverbFilter.reverbPreset = ReverbPreset;
         }

         PitchChanged(PitchValue);
         VolumeChanged(VolumeValue);

         ChorusFilterEnabled(ChorusEnabled);

         EchoFilterEnabled(EchoEnabled);

         DistortionFilterEnabled(DistortionEnabled);
         DistortionFilterChanged(DistortionValue);

         LowPassFilterEnabled(LowpassEnabled);
         LowPassFilterChanged(LowpassValue);

         HighPassFilterEnabled(HighpassEnabled);
         HighPassFilterChanged(HighpassValue);
      }

      /// <summary>
      /// The index must lie within the preset list, and the dropdown's option order has to follow
      /// the enum order for the right preset to be picked.
      /// </summary>
      public void ReverbFilterDropdownChanged(int index)
      {
         if (ReverbFilter != null)
         {
            ReverbFilter.reverbPreset = reverbPresets[index];
         }
         ReverbPreset = reverbPresets[index];
      }

      public void ChorusFilterEnabled(bool enabled)
      {
         if (ChorusFilter != null)
         {
            ChorusFilter.enabled = enabled;
         }
         // The value is stored even when no filter is assigned, so ApplyFilters can apply it once
         // one is set.
         ChorusEnabled = enabled;
      }

      public void EchoFilterEnabled(bool enabled)
      {
         if (EchoFilter != null)
         {
            EchoFilter.enabled = enabled;
         }
         EchoEnabled = enabled;
      }

      public void DistortionFilterEnabled(bool enabled)
      {
         if (DistortionFilter != null)
         {
            DistortionFilter.enabled = enabled;
         }
         DistortionEnabled = enabled;
      }

      public void DistortionFilterChanged(float value)
      {
         if (DistortionFilter != null)
         {
            DistortionFilter.distortionLevel = value;
         }

         DistortionValue = value;

         // Uses two decimals, so 0.5 shows as 0.50. The cutoff labels use default formatting, so
         // 5000 shows as 5000.
         Distortion.text = value.ToString("0.00");
      }

      public void LowPassFilterEnabled(bool enabled)
      {
         if (LowPassFilter != null)
         {
            LowPassFilter.enabled = enabled;
         }
         LowpassEnabled = enabled;
      }

      public void LowPassFilterChanged(float value)
      {
         if (LowPassFilter != null)
         {
            LowPassFilter.cutoffFrequency = value;
         }

         LowpassValue = value;

         Lowpass.text = value.ToString();
      }

      public void HighPassFilterEnabled(bool enabled)
      {
         if (HighPassFilter != null)
         {
            HighPassFilter.enabled = enabled;
         }
         HighpassEnabled = enabled;
      }

      public void HighPassFilterChanged(float value)
      {
         if (HighPassFilter != null)
         {
            HighPassFilter.cutoffFrequency = value;
         }

         HighpassValue = value;
         Highpass.text = value.ToString();
      }

      public void VolumeChanged(float value)
      {
         if (Source != null)
         {
            Source.volume = value;
         }

         VolumeValue = value;

         Volume.text = value.ToString("0.00");
      }

      public void PitchChanged(float value)
      {
         if (Source != null)
         {
            // Pitch and volume act on the AudioSource itself, not on a filter component.
            Source.pitch = value;
         }

         PitchValue = value;

         Pitch.text = value.ToString("0.00");
      }
      #endregion
   }
}
