/// <summary>
/// Column numbers of the hero portrait table (Resources/Data/HeroImage.txt): the head name
/// that a player's avatar names, and the body image under Textures/HeroImage.
/// </summary>
public class ExlField_HeroImage
{
    public static int HeroImageID;
    public static int HeroName;
    public static int HeadRes;
    public static int BodyRes;

    static ExlField_HeroImage()
    {
        ExlData data = ExlDataMgr.HeroImage;
        if (data != null)
        {
            data.GetFieldByName("HeroImageID", out HeroImageID);
            data.GetFieldByName("HeroName", out HeroName);
            data.GetFieldByName("HeadRes", out HeadRes);
            data.GetFieldByName("BodyRes", out BodyRes);
        }
    }
}
