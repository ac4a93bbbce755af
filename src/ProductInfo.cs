/// <summary>
/// Facts about the product that the screens show.
/// </summary>
public class ProductInfo
{
    public static string gameName = "Racing Game";
}
