// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Отклонение в развитии ученика (Deviation.Development). The Rik76 2009 report counts pupils
    /// with limited health as _0 or _2, and OSH1 2009 counts the same pupils as anything but
    /// Disadapted, so Disadapted is 1; Correction (a pupil with limited health) is _0.
    /// </summary>
    public enum DevelopmentDeviationType
    {
        _0 = 0,
        Correction = _0,

        Disadapted = 1,

        _2 = 2
    }
}
