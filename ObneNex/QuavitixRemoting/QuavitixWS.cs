/*
 * A SOAP RPC client for a software version service whose default endpoint is set in the
 * constructor. GetCurrentVersion, GetDownloadURL and GetProductInfoURL each send the company and
 * title strings and return the string in the first slot of the response, which may be null. Every
 * operation also has a Begin/End pair. Begin starts the call with an optional callback and state
 * object, and End, given that same IAsyncResult, waits for the result and rethrows any SOAP fault.
 * The about dialog builds a new instance for each request and sets its proxy before calling.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Web.Services.Protocols;
using System.Web.Services;

namespace ObneNex.QuavitixRemoting {
    /// <remarks/>
    [System.Web.Services.WebServiceBindingAttribute(Name="QuavitixWSBinding", Namespace="urn:QuavitixWS")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class QuavitixWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public QuavitixWS() {
            // Callers can overwrite Url after construction to point the client at another
            // endpoint.
            this.Url = "http://www.quavitix.example/SOAP/SoftwareVersion.php";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:QuavitixWS#GetCurrentVersion", RequestNamespace="urn:QuavitixWS", ResponseNamespace="urn:QuavitixWS")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GetCurrentVersion(string Company, string Title) {
            // Company comes before Title in the argument array, matching the method's parameter
            // order.
            object[] results = this.Invoke("GetCurrentVersion", new object[] {
                        Company,
                        Title});
            // Casting a null response element to string gives null rather than throwing, so
            // callers must check for null.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCurrentVersion(string Company, string Title, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCurrentVersion", new object[] {
                        Company,
                        Title}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetCurrentVersion(System.IAsyncResult asyncResult) {
            // Blocks until the request finishes if it has not finished yet.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:QuavitixWS#GetCurrentVersion", RequestNamespace="urn:QuavitixWS", ResponseNamespace="urn:QuavitixWS")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GetDownloadURL(string Company, string Title) {
            object[] results = this.Invoke("GetDownloadURL", new object[] {
                        Company,
                        Title});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDownloadURL(string Company, string Title, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDownloadURL", new object[] {
                        Company,
                        Title}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetDownloadURL(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:QuavitixWS#GetProductInfoURL", RequestNamespace="urn:QuavitixWS", ResponseNamespace="urn:QuavitixWS")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string GetProductInfoURL(string Company, string Title) {
            // The returned text is an address; the about dialog checks that it is an absolute http
            // or https address before opening it.
            object[] results = this.Invoke("GetProductInfoURL", new object[] {
                        Company,
                        Title});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProductInfoURL(string Company, string Title, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProductInfoURL", new object[] {
                        Company,
                        Title}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetProductInfoURL(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
