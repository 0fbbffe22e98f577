// Stand-in for the channel ad service's ad slots.
public enum ADType
{
    AD_QuitGame
}
