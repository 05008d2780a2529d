<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="sbm.Account.Login" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
    <link href="../bootstrap.min.css" rel="stylesheet" />
    <script src="../bootstrap.bundle.min.js"></script>
    
     <link rel="stylesheet" href="https://pro.fontawesome.com/releases/v5.10.0/css/all.css" integrity="sha384-AYmEC3Yw5cVb3ZcuHtOA93w35dYTsvhLPVnYs9eStHfGJvOvKxVfELGroGkvsg+p" crossorigin="anonymous" />
   
    <style>
        .card {
        margin: 0 auto; /* Added */
        float: none; /* Added */
        margin-bottom: 10px; /* Added */
        margin-top:50px;

              }
        body {
          
         
          background:url("../image/bckimg.jpg") no-repeat center center fixed;
          background-size:cover ;
           width: 100%;
           
    height: auto;
        }
          
    </style>
</head>
<body>
    <form id="form1" runat="server">
      <div class="card text-light bg-primary mb-3 shadow p-3 mb-5 rounded" style="max-width: 18rem; left:500px;">
  <div class="card-header bg-primary" style="text-align:center;">LogOn Page</div>
  <div class="card-body">
  <div class="mb-3">
   
    <label for="exampleInputEmail1" class="form-label">User Name</label>
      <asp:TextBox ID="txtUserName" runat="server" CssClass="form-control" aria-describedby="emailHelp" required="Required"></asp:TextBox>
    
    
  </div>
  <div class="mb-3">
    <label for="exampleInputPassword1" class="form-label">Password</label>
      <asp:TextBox ID="txtUserPass" runat="server" required="Required" TextMode="Password" class="form-control" CssClass="form-control" aria-describedby="emailHelp"></asp:TextBox>
    
  </div>
  <div class="mb-3 form-check">
      <asp:CheckBox ID="exampleCheck1" runat="server" />
    
    <label class="form-check-label" >Remember me</label>
  </div>

      <div class="mb-3" style="text-align:center">
          <asp:Button ID="cmdLogin" runat="server" CssClass="btn btn-danger" Text="Submit" OnClick="cmdLogin_Click" />
  

        <p>
       <asp:Label ID="lblMsg" runat="server" ForeColor="Red" Font-Name="Verdana" Font-Size="9pt"></asp:Label>
        </p>
          </div>
  </div>
</div>

    </form>
</body>
</html>
