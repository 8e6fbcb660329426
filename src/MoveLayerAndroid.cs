/// <summary>
/// A background layer of the Android location (EraManager.androidLocation). It scrolls as MoveLayer
/// does; it is its own type so that GameController can hold the Android layers beside the iOS ones.
/// </summary>
public class MoveLayerAndroid : MoveLayer
{
}
