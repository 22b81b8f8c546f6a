/*
 * Checks, for each app's command class, that a command given only an action reports it can run,
 * while one given a predicate returning false reports it cannot.
 */
using Xunit;

public class DelegateCommandTests
{
    [Fact]
    public void IconMakerCommandIsEnabledByItsPredicateOrAlways()
    {
        Assert.True(new IconMaker.DelegateCommand(() => { }).CanExecute(null));
        Assert.False(new IconMaker.DelegateCommand(() => { }, () => false).CanExecute(null));
    }

    [Fact]
    public void SvgEditorCommandIsEnabledByItsPredicateOrAlways()
    {
        Assert.True(new SvgEditor.DelegateCommand(() => { }).CanExecute(null));
        Assert.False(new SvgEditor.DelegateCommand(() => { }, () => false).CanExecute(null));
    }
}
