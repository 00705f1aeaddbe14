// Stand-in for SRDebugger's SROptionsPropertyChanged: the handler of SROptions.PropertyChanged.
public delegate void SROptionsPropertyChanged(object sender, string propertyName);
