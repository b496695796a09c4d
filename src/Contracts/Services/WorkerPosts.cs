// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Медицинские должности для отчета Д-9. Значения - коды должностей (Job.Id), которые отчет
    /// подставляет в запрос "s.Job.Id in (...)".
    /// Values follow the matching constants of DB.Objects.Job.InnerIdValue (Doctor 47, Feldsher 48,
    /// DoctorPsychiatr 92, DoctorPediatr 94, DoctorStomatolog 127) and Job.Okulist (97). The code
    /// gives no id for the other four posts; they have negative values, which match no job.
    /// </summary>
    public enum WorkerPosts
    {
        VraSpezialist = 47,
        FelsherSpezialist = 48,
        Psihiatr = 92,
        VraPediatorObshchepraktikSpecial = 94,
        OptikOkulist = 97,
        Stomatolog = 127,
        FelsherPediatr = -1,
        ZubnoyFelsher = -2,
        FelsherPediatrObshchepraktikSpecial = -3,
        MedSestraVospitatel = -4
    }
}
