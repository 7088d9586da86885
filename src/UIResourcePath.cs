/// <summary>
/// Textures of the item frames by quality, from green to burning orange.
/// </summary>
public class UIResourcePath
{
    public const string UIPic_VIP_GreenBack = "Textures/Item/VIP_GreenBack";
    public const string UIPic_VIP_BlueBack = "Textures/Item/VIP_BlueBack";
    public const string UIPic_VIP_PurpleBack = "Textures/Item/VIP_PurpleBack";
    public const string UIPic_VIP_OrangeBack = "Textures/Item/VIP_OrangeBack";
    public const string UIPic_VIP_BurningOrange = "Textures/Item/VIP_BurningOrange";
}
