/*
 * Builds a garage whose CarColorPicker works on the second car, since vehicleCounter is 1, with
 * two materials, two default colours and three labels. The tests check that the picker loads that
 * car's colour, shows it and paints it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : SceneTest
{
    static CarColorPicker Garage()
    {
        CarColorPicker garage = Level.Create("Garage").AddComponent<CarColorPicker>();
        garage.mainMenuScript = garage.gameObject.AddComponent<MainMenuScript>();
        garage.mainMenuScript.vehicleCounter = 1;
        garage.CarMats = new[] { new Material { color = Color.red }, new Material { color = new Color(0.25f, 0.5f, 0.75f) } };
        garage.defaultColors = new[] { Color.red, Color.green };
        garage.PresetColorPicker = Level.Create("Picker").AddComponent<uCPf.ColorPicker>();
        garage.R = Label();
        garage.G = Label();
        garage.B = Label();
        Host.Frame(0.1f);
        return garage;
    }

    [Fact]
    public void PickerLoadsTheSelectedCarsColourAndPaintsIt()
    {
        CarColorPicker garage = Garage();
        // The picker's hsv is expected to take the material colour unchanged, and the R, G and B
        // labels to show its three components.
        Assert.Equal(new Color(0.25f, 0.5f, 0.75f), garage.PresetColorPicker.hsv);
        Assert.Equal(("0.25", "0.5", "0.75"), (garage.R.text, garage.G.text, garage.B.text));
        garage.PresetColorPicker.hsv = Color.green;
        Host.Frame(0.1f);
        Assert.Equal(Color.green, garage.CarMats[1].color);
        // Only the selected car's material changes, so material 0 stays red.
        Assert.Equal(Color.red, garage.CarMats[0].color);
    }

    [Fact]
    public void DefaultPutsTheCarsDefaultColourIntoThePicker()
    {
        CarColorPicker garage = Garage();
        garage.Default();
        Assert.Equal(Color.green, garage.PresetColorPicker.hsv);
    }
}
