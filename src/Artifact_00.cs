/// <summary>
/// Float-valued artifact whose shown value is _initDataFloat + level × _calculNumFloat, formatted
/// to one decimal. For example, with an initial 1, a step of 0.5 and level 3, it shows "2.5" now
/// and "3" next. Its level is copied into the generator's _crazyModeRate.
/// </summary>
public class Artifact_00 : Artifact_03
{
    public float _initDataFloat;
    public float _calculNumFloat;

    protected override void CheckMaxLevel()
    {
        if (_curLevel < _maxLevel)
        {
            _curInfoText.text = string.Format("{0:0.#}", _initDataFloat + _curLevel * _calculNumFloat);
            _nextInfoText.text = string.Format("{0:0.#}", _initDataFloat + (_curLevel + 1) * _calculNumFloat);
        }
        else
        {
            _curLevelText.text = "Max";
            _nextInfoText.text = string.Format("{0:0.#}", _initDataFloat + _curLevel * _calculNumFloat);
            _curInfoText.enabled = false;
        }
    }
    protected override void Upgrade(bool load)
    {
        _generator._crazyModeRate = _curLevel;
    }
}
