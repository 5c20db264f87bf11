using Xunit;

namespace SiProven.Tests.Jobs
{
    /// <summary>
    /// The jobs as a user runs them on the console, one walk on one phone: each file of this class
    /// holds the jobs of one part of the app, and the method names (S01_, S02_ ...) give the walk's order.
    /// </summary>
    [Collection("Phone")]
    public partial class JobTests
    {
        private readonly PhoneFixture phone;

        public JobTests(PhoneFixture phone)
        {
            this.phone = phone;
        }
    }
}
