/*
 * Exercises the PowerPoint wrapper end to end through the stub interop. One test saves a deck,
 * reopens it and checks that slide counts survive SaveAs and Save. Another extracts text from a
 * sample file and from an empty new deck. A third exports PNGs per slide and checks that only the
 * slide given a picture shows it.
 */
using PowerPointService;
using Xunit;

public class PowerPointTests
{
    [Fact]
    public void SavedDeckOpensWithItsSlides()
    {
        var path = Path.GetTempFileName();
        var ppt = new PowerPoint();
        ppt.Open();
        ppt.Active();
        ppt.AddBlankPage();
        ppt.AddBlankPage();
        Assert.Equal(2, ppt.GetPageCount());
        ppt.SaveAs(path);
        var again = new PowerPoint();
        again.Open(path);
        Assert.Equal(2, again.GetPageCount());
        again.AddBlankPage();
        again.Save();
        ppt = new PowerPoint();
        ppt.Open(path);
        Assert.Equal(3, ppt.GetPageCount());
    }

    [Fact]
    public void GetAllTextGivesALinePerShapeWithText()
    {
        var ppt = new PowerPoint();
        ppt.Open("sample.pptx");
        // ReplaceLineEndings turns each \n into Environment.NewLine, so the expectation of one
        // line per text shape holds on Windows and Unix alike.
        Assert.Equal("Title\nHello world\nLast\n".ReplaceLineEndings(), ppt.GetAllText());
        ppt.Open();
        Assert.Equal("", ppt.GetAllText());
    }

    [Fact]
    public void SaveAsPNGShowsTheSlidesOwnBackground()
    {
        var (picture, folder) = (Path.GetTempFileName(), Directory.CreateTempSubdirectory().FullName);
        File.WriteAllBytes(picture, [1, 2, 3]);
        var ppt = new PowerPoint();
        ppt.Open();
        ppt.AddBlankPage();
        ppt.AddBlankPage();
        ppt.FillBackGround(2, picture);
        ppt.SaveAsPNG(folder);
        Assert.Equal([1, 2, 3], File.ReadAllBytes(Path.Combine(folder, "Slide2.PNG")));
        // Slide 1 got no picture, so its file holds the stub's fixed image, which differs from the
        // three bytes.
        Assert.NotEqual([1, 2, 3], File.ReadAllBytes(Path.Combine(folder, "Slide1.PNG")));
    }
}
