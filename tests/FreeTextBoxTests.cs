/*
 * Checks that an ImageGalleryEventArgs starts uncancelled and that Cancel sets IsCancel while
 * keeping its operation and path, and that creating mycontrols throws LicenseException.
 */
using System.ComponentModel;
using FreeTextBoxControls;
using FreeTextBoxControls.Licensing;
using Xunit;

public class FreeTextBoxTests
{
    [Fact]
    public void HandlerVetoesOperationWithCancel()
    {
        ImageGalleryEventArgs vetoed = new ImageGalleryEventArgs(OperationType.DeleteFile, "/upload/a.gif");
        vetoed.Cancel();
        Assert.True(vetoed.IsCancel);
        Assert.Equal(OperationType.DeleteFile, vetoed.OperatorType);
        Assert.Equal("/upload/a.gif", vetoed.FullPath);
        Assert.False(new ImageGalleryEventArgs(OperationType.UploadFile, "/upload/b.gif").IsCancel);
    }

    [Fact]
    public void LicensedControlIsRefused()
    {
        Assert.Throws<LicenseException>(() => new mycontrols());
    }
}
