/// <summary>
/// Displays with two decimals. For example, initial 0, step 0.05 and level 3 show "0.15" now and
/// "0.2" next. The effect writes _calculNum × level into _makeFastRateArt at index _number, so
/// several instances can each fill their own slot.
/// </summary>
public class Artifact_16 : Artifact_00
{
    public int _number;

    protected override void CheckMaxLevel()
    {
        if (_curLevel < _maxLevel)
        {
            _curInfoText.text = string.Format("{0:0.##}", _initDataFloat + _curLevel * _calculNumFloat);
            _nextInfoText.text = string.Format("{0:0.##}", _initDataFloat + (_curLevel + 1) * _calculNumFloat);
        }
        else
        {
            _curLevelText.text = "Max";
            _nextInfoText.text = string.Format("{0:0.##}", _initDataFloat + _curLevel * _calculNumFloat);
            _curInfoText.enabled = false;
        }
    }

    protected override void Upgrade(bool load)
    {
        _gameManager._makeFastRateArt[_number] = _calculNum * _curLevel;
    }
}
