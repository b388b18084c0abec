using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Web.Services;


/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="CIcmpElementLookupSoap", Namespace="http://services.example/daltetro/webservices/")]
public class CIcmpElementLookup : System.Web.Services.Protocols.SoapHttpClientProtocol {
    public CIcmpElementLookup() {
        // Each call uses the current Url, so callers can point the proxy elsewhere by setting it
        // after construction.
        this.Url = "http://lookup.services.example/dictlookup/CIcmpElementLookup.asmx";
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.example/daltetro/webservices/LookupElement", RequestNamespace="http://services.example/daltetro/webservices/", ResponseNamespace="http://services.example/daltetro/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public int LookupElement(string strType, string strID, string strIDSub, ref string strDescription, ref string strSeeAlso, ref string strCopyright) {
        // The current values of the three ref strings are sent along with the request, not just
        // received back.
        object[] results = this.Invoke("LookupElement", new object[] {
                    strType,
                    strID,
                    strIDSub,
                    strDescription,
                    strSeeAlso,
                    strCopyright});
        // In the response, slot 0 holds the return value and slots 1 to 3 hold the ref strings in
        // declaration order.
        strDescription = ((string)(results[1]));
        strSeeAlso = ((string)(results[2]));
        strCopyright = ((string)(results[3]));
        return ((int)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginLookupElement(string strType, string strID, string strIDSub, string strDescription, string strSeeAlso, string strCopyright, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("LookupElement", new object[] {
                    strType,
                    strID,
                    strIDSub,
                    strDescription,
                    strSeeAlso,
                    strCopyright}, callback, asyncState);
    }
    
    /// <remarks/>
    public int EndLookupElement(System.IAsyncResult asyncResult, out string strDescription, out string strSeeAlso, out string strCopyright) {
        // Needs the IAsyncResult returned by BeginLookupElement, and waits if that call has not
        // yet finished.
        object[] results = this.EndInvoke(asyncResult);
        strDescription = ((string)(results[1]));
        strSeeAlso = ((string)(results[2]));
        strCopyright = ((string)(results[3]));
        return ((int)(results[0]));
    }
}
